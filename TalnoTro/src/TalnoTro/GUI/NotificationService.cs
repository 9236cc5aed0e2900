using System.Linq;
using EltaTor;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using VeltaBex.Config.Email;
using VeltaBex.Message;
using VeltaBex.Message.Email;
using VeltaBex.MessageQueue;

namespace TalnoTro.GUI
{
    /// <summary>
    /// The e-mails the GUI sends through SendDownloadLink (the printable details' "Send in e-mail", the
    /// password reminder): a system mail from the first enabled e-mail line's sender address, queued for
    /// that line. The answer is the text the page shows. Resetting a password by a reminder's link
    /// has no issued links to check here, so it is refused.
    /// </summary>
    [WCFService(typeof(NotificationService), typeof(INotificationService))]
    internal class NotificationService : INotificationService
    {
        public string SendEmail(string emailAddress, string messageSubject, string messageContent)
        {
            var line = ServiceLocator.GetService<IEmailConfigStore>().GetAll().FirstOrDefault(config => config.Enabled);
            if (line == null)
            {
                return "No e-mail line is installed.";
            }
            var message = new EmailMessage(line.DefaultSenderAddress, emailAddress, messageContent, messageSubject);
            var result = ServiceLocator.GetService<IMessageQueueManager>().EnqueueMessage(message, line.ID);
            return result.Status == ResultStatus.Accepted ? "The e-mail is sent through " + line.ID + "." : "The e-mail was not accepted: " + result.Status + ".";
        }

        public string SendForgetPasswordEmail(string emailAddress, string href)
        {
            return SendEmail(emailAddress, "Password reminder", href);
        }

        public string TryResetPassword(string newPassword, string id)
        {
            return "The password cannot be reset by this link.";
        }
    }
}
