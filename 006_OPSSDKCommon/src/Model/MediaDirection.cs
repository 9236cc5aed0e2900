namespace OPSSDKCommon.Model
{
    public enum MediaDirection : int
    {
        ToClient = 0,
        FromClient = 1,

        // Names the plugin code uses for the members above.
        In = FromClient,
        Out = ToClient,
        PbxToMedia = FromClient,
        MediaToPbx = ToClient
    }
}
