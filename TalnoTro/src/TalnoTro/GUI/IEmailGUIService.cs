/*
 * Defines the WCF contract the settings screen uses for e-mail configs, adding EmailTest to the
 * inherited operations.
 */
using System.ServiceModel;
using VeltaBex.GUI.Abstract;
using VeltaBex.Config.Email;

namespace TalnoTro.GUI
{
    [ServiceContract]
    internal interface IEmailGUIService : IExtensionGUIService<EmailConfig>, IEntityConfigDetailsGUIService<EmailConfig>
    {
        [OperationContract]
        string EmailTest(EmailConfig emailConfig);
    }
}
