/*
 * Lists which file path a dialog fills and the three outcomes a crypto run can report.
 */
using System.Runtime.CompilerServices;

namespace PeltaRen.Model
{
    public enum BrowseType { PublicKey, PrivateKey, EncryptSourceFile, DecryptSourceFile, EncryptTargetFile, DecryptTargetFile }

    public enum WorkResult { Success, Error, Abort }
}
