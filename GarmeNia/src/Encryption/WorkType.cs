/*
 * Tells whether a crypto job encrypts or decrypts.
 */
namespace GarmeNia.Encryption
{
    public enum WorkType
    {
        Encryption,
        Decryption
    }
}
