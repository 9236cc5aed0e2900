/*
 * Names the two crypto runs, used to route progress, results and UI changes.
 */
namespace PeltaRen.Model.Encryption
{
    public enum WorkType
    {
        Encryption,
        Decryption
    }
}
