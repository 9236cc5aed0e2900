/*
 * Whether an extension is internal or an outside line.
 */
namespace OPSSDKCommon.Model.Extension
{
    public enum ExtensionType : int
    {
        Extension = 0,
        OutsideLine = 1
    }
}
