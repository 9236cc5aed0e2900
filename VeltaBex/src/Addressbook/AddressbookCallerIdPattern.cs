/*
 * Holds the default caller-ID pattern, written in the $Property token syntax that
 * GetCallerIdPatterMatch expands.
 */
namespace VeltaBex.Addressbook
{
    public class AddressbookCallerIdPattern
    {
        public const string Default = "$FullName";
    }
}
