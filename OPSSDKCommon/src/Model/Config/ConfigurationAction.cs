/*
 * Kind of change applied to a configuration item.
 */
namespace OPSSDKCommon.Model.Config
{
    public enum ConfigurationAction : int 
    {
        Add = 0,
        Delete = 1,
        Modify = 2
    }
}
