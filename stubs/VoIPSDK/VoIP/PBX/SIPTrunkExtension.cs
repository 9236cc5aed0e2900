// Stand-in for the maker's SIP/media engine (VoIPSDK): the SIP trunk extension marker (Ozeki.VoIP.PBX.Extensions.SIP).
// Written from how this project's code uses it (TalveRia's SIPTrunkOutsideLine); see README "Stand-ins".
namespace Ozeki.VoIP.PBX.Extensions.SIP
{
    /// <summary>A SIP extension that is an outside line (SIP trunk / PSTN device); no members of its own.</summary>
    public interface ISIPTrunkExtension : ISIPExtension
    {
    }
}
