using GarmeNia.Settings;
using PridaRa.Config;

namespace BrireRex
{
    /// <summary>
    /// Store of the SMS outside lines (SMPP, GSM modem), name "SmsSettings".
    /// </summary>
    public interface ISmsConfigStore : IBaseCollectionConfigStore<ConfigDriverBase>
    {
    }

    /// <summary>
    /// Store of the SMS extensions (ESME accounts of the own SMPP server), name "SmppServerSettings".
    /// </summary>
    public interface ISmppServerConfigStore : IBaseCollectionConfigStore<ConfigSmppServerExtension>
    {
    }
}
