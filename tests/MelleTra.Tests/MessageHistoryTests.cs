using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using GarmeNia;
using GarmeNia.ServiceLocator;
using PluginTests;
using VeltaBex.Message;
using VeltaBex.Message.Email;
using VeltaBex.MessageQueue;
using Xunit;

namespace MelleTra.Tests
{
    public class MessageHistoryTests
    {
        /// <summary>Two e-mails going out, each with an attachment of the same name: the history of each message leads to the file that message carried.</summary>
        [Fact]
        public void EachMailsAttachmentIsKeptForThatMail()
        {
            Engine.Start(new[] { "ZenvoNo.GUI.Extensions.ExtensionProviderManager, ZenvoNo", "ZenvoNo.MessageComponents.MessageTemplateService, ZenvoNo",
                "ZenvoNo.MessageComponents.MessageQueueManager, ZenvoNo", "MelleTra.MessageHistory.MessageHistoryService, MelleTra" }.Select(name => Type.GetType(name, true)).ToArray());
            var attachments = Path.Combine(ServiceLocator.GetService<ILocationHelper>().GetContentDirectoryLocation(), "Attachments");
            if (Directory.Exists(attachments))
                Directory.Delete(attachments, true);
            ServiceLocator.GetServices<ICoreService>().Single(s => s.GetType().Name == "MessageHistoryService").Start();
            var queue = ServiceLocator.GetService<IMessageQueueManager>();
            var sending = queue.GetType().GetMethod("OnMessageSending", BindingFlags.NonPublic | BindingFlags.Instance);
            var mails = new[] { "first", "second" }.Select(text => new EmailMessage(new Phone("100"), "pbx@example.com", "user@example.com", text, "Report")).ToList();

            foreach (var mail in mails)
            {
                mail.AddAttachment(new MemoryStream(Encoding.UTF8.GetBytes(mail.Content)), "report.txt");
                sending.Invoke(queue, new object[] { new MessageEventArgs(mail, DeliveryStatus.Sending, null, "mail1") });
            }

            foreach (var mail in mails)
            {
                var file = new MessageDao().GetMessageById(mail.ID).Attachments.Single();
                Assert.True(Engine.WaitFor(() => File.Exists(file)));
                Assert.Equal(mail.Content, File.ReadAllText(file));
            }
        }
    }
}
