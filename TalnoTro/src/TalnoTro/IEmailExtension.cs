/*
 * Declares what the GUI provider needs from a live e-mail extension: reconfiguration, connection
 * state and testing.
 */
using CyriVel;
using VeltaBex;
using VeltaBex.Config.Email;

namespace TalnoTro
{
    public interface IEmailExtension : IOutsideLine, Ozeki.VoIP.PBX.Extensions.IExtension
    {
        void Modify(EmailConfig emailConfig);

        EmailState State { get; }

        string TestEmail(EmailConfig config);
    }
}
