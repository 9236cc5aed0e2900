namespace VeltaBex.Config
{
    /// <summary>
    /// Config of an extension: it has an ID and can be switched on or off.
    /// </summary>
    public interface IBaseExtensionConfig : IBaseEntityConfig, IBaseConfig
    {
    }
}
