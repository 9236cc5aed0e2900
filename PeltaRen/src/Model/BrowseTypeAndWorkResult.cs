using System.Runtime.CompilerServices;

namespace PeltaRen.Model
{
    /// <summary>
    /// Tells the window which dialog to show and tells the view model which path the reply fills.
    /// </summary>
    public enum BrowseType { PublicKey, PrivateKey, EncryptSourceFile, DecryptSourceFile, EncryptTargetFile, DecryptTargetFile }

    /// <summary>
    /// Success and Error are cast from ints 0 and 1 in MainViewModel; keep this order.
    /// </summary>
    public enum WorkResult { Success, Error, Abort }
}
