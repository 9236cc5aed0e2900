/*
 * Direction of media relative to the client.
 */
namespace OPSSDKCommon.Model
{
    public enum MediaDirection : int
    {
        ToClient = 0,
        FromClient = 1
    }
}
