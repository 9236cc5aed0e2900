/*
 * Distinguishes the two kinds of blacklist entry, Precise and Rangle.
 */
namespace ZenvoNo.GUI.Security.BlacklistEntry
{
    public enum BlacklistEntryType
    {
        Precise,
        Rangle
    }
}
