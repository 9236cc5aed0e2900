using GarmeNia.Settings;

namespace VeltaBex.Config.PBX
{
    /// <summary>
    /// Store of the PBX settings (ports, RTP range, codecs, NAT, ...).
    /// </summary>
    public interface IPBXConfigStore : IConfigStore<PBXConfig>
    {
    }
}
