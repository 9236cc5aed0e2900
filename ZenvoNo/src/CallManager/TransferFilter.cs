/*
 * Decides whether the PBX lets a call be transferred. An attended transfer is refused when it
 * would join two outside lines or send the call to the transferor or transferee itself, and a
 * blind transfer is always allowed.
 */
using Ozeki.VoIP.PBX.CallManager;
using VeltaBex;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP;

namespace ZenvoNo.CallManager
{
  internal class TransferFilter : ITransferFilter
  {
    public bool IsAttendedTransferAllowed(
      ISession transferringSession,
      SessionAttendedTransferEventArgs transferInfo)
    {
      var transferor = transferInfo.Transferor;
      var transferee = transferInfo.Transferee;
      var target = transferInfo.Target.Owner;

      // The outside-line check runs first, and either check failing rejects the transfer.
      var outsideLineAllowed = this.IsOutsideLineTransferAllowed(transferee, target);
      if (!outsideLineAllowed) return false;

      var selfTransferAllowed = this.IsSelfTransferAllowed(transferor.Owner, transferee.Owner, target);
      if (!selfTransferAllowed) return false;

      return true;
    }

    public bool IsBlindTransferAllowed(
      ISession transferringSession,
      SessionBlindTransferEventArgs transferInfo)
    {
      return true;
    }

    private bool IsOutsideLineTransferAllowed(ISessionCall transferee, IExtensionBase target)
    {
      // Only a transfer where both the transferee and the target are outside lines is refused, so
      // an outside-line transferee may still go to an internal extension.
      var isTransfereeOutsideLine = transferee.Owner is IOutsideLine;
      var isTargetOutsideLine = target is IOutsideLine;

      if (isTransfereeOutsideLine)
        if (isTargetOutsideLine)
          return false;

      return true;
    }

    private bool IsSelfTransferAllowed(IExtensionBase transferor, IExtensionBase transferee,
      IExtensionBase target)
    {
      // Extensions are compared by ExtensionID.
      if (transferee.ExtensionID == target.ExtensionID)
        return false;
      if (transferor.ExtensionID == target.ExtensionID)
        return false;

      return true;
    }
  }
}
