using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using VeltaBex.GartaTor;
using VeltaBex.GartaTor.Commands.ApiExtension;
using VeltaBex.Message;
using VeltaBex.Message.Email;
using VeltaBex.MessageQueue;
using Xunit;

namespace VeltaBex.Tests
{
    public class SendEmailTests : IDisposable
    {
        /// <summary>Holds one API extension, "api".</summary>
        private class Extensions : IExtensionContainer
        {
            public event EventHandler<VoIPEventArgs<IExtensionBase>> ExtensionAdded { add { } remove { } }
            public event EventHandler<VoIPEventArgs<IExtensionBase>> ExtensionRemoved { add { } remove { } }
            public bool Contains(ISIPExtension extension) { return false; }
            public List<IExtensionBase> GetExtensions() { return new List<IExtensionBase> { SystemExtension.Instance }; }
            public IExtensionBase GetExtension(string userName) { return userName == "api" ? SystemExtension.Instance : null; }
            public bool TryAddExtension(IExtensionBase extension) { throw new NotSupportedException(); }
            public bool TryRemoveExtension(IExtensionBase extension) { throw new NotSupportedException(); }
            public bool TryRemoveSIPExtension(ISIPExtension extension) { throw new NotSupportedException(); }
            public void Clear() { throw new NotSupportedException(); }
        }

        /// <summary>Accepts and keeps every message.</summary>
        private class Queue : IMessageQueueManager
        {
            public readonly List<Ozeki.VoIP.Message> Messages = new List<Ozeki.VoIP.Message>();
            public event EventHandler<MessageEventArgs> MessageNotSent { add { } remove { } }
            public event EventHandler<MessageEventArgs> MessageSending { add { } remove { } }
            public event EventHandler<MessageEventArgs> MessageDelivered { add { } remove { } }
            public event EventHandler<MessageEventArgs> MessageSent { add { } remove { } }
            public event EventHandler<MessageEventArgs> MessageQueued { add { } remove { } }
            public event EventHandler<MessageEventArgs> IncomingMessage { add { } remove { } }
            public double MessagesPerSecond { get { return 0; } }
            public void SetMessagesPerSecond(int mps) { throw new NotSupportedException(); }
            public void SetMessagesPerMinute(int mpm) { throw new NotSupportedException(); }
            public void SetMessagesPerMinuteOfHandler(string handler, int mpm) { throw new NotSupportedException(); }
            public void RegisterMessageHandler(IMessageQueueHandler handler) { throw new NotSupportedException(); }
            public void UnregisterMessageHandler(IMessageQueueHandler handler) { throw new NotSupportedException(); }
            public void NotifyMessageMovingAction(string messageOwner, string messageId = null, MessageRoutingAction action = MessageRoutingAction.DeliveryStatusChanged,
                                                  DeliveryStatus status = DeliveryStatus.All) { }

            public EnqueueResult EnqueueMessage(Ozeki.VoIP.Message message, string destination = null)
            {
                Messages.Add(message);
                return new EnqueueResult(message.ID, ResultStatus.Accepted);
            }
        }

        private readonly Queue queue = new Queue();

        public SendEmailTests()
        {
            CompositionContainer container = Services.Start(typeof(LocationHelper));
            container.ComposeExportedValue<IExtensionContainer>(new Extensions());
            container.ComposeExportedValue<IMessageQueueManager>(queue);
        }

        public void Dispose()
        {
            ServiceLocator.ResetServiceResolver();
        }

        private CommandResult SendWithAttachment(string file)
        {
            return new GartaTorEngine(new CommandContext(null, null)).RunFromRequest(
                "command=SendEmail&ApiExtension=api&Sender=pbx@pbx.example&Recipient=bob@pbx.example&Subject=s&Message=m&Attachments=" + Uri.EscapeDataString(file));
        }

        /// <summary>A recording of the HTTP API is attached; a file outside the recordings folder is refused and nothing is sent.</summary>
        [Fact]
        public void AttachmentsAreTakenOnlyFromTheRecordingsFolder()
        {
            string recordings = Path.Combine(LocationHelper.InstallDirectory, RecordCommand.RecordsDir);
            Directory.CreateDirectory(recordings);
            string recording = Path.Combine(recordings, "call.wav");
            File.WriteAllText(recording, "recording");
            string outside = Path.Combine(LocationHelper.InstallDirectory, "notes.txt");
            File.WriteAllText(outside, "notes");

            Assert.Equal((int)ResponseCodes.Ok, SendWithAttachment(recording).Code);
            Assert.Equal("call.wav", ((EmailMessage)Assert.Single(queue.Messages)).AttachmentsWithFilePaths[0].Attachment.Name);

            Assert.Equal((int)ResponseCodes.InvalidParameter, SendWithAttachment(outside).Code);
            Assert.Single(queue.Messages);
        }
    }
}
