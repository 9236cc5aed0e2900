/*
 * Ringing order for several targets: all together or one after another.
 */
namespace OPSSDKCommon.Model.Config
{
    public enum RingingStrategyType : int
    {
        RingAll = 0,
        RingOneByOne = 1
    }
}
