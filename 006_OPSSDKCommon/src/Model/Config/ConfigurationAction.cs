namespace OPSSDKCommon.Model.Config
{
    public enum ConfigurationAction : int 
    {
        Add = 0,
        Delete = 1,
        Modify = 2,

        // Names the plugin code uses for the members above.
        Remove = Delete
    }
}
