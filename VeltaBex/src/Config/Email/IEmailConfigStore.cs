using GarmeNia.Settings;

namespace VeltaBex.Config.Email
{
    /// <summary>
    /// Store of the e-mail (SMTP) extensions.
    /// </summary>
    public interface IEmailConfigStore : IBaseCollectionConfigStore<EmailConfig>
    {
    }
}
