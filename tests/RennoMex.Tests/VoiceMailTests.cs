using System.IO;
using System.Linq;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.SIP;
using PluginTests;
using VeltaBex.Config.Voicemail;
using VeltaBex.Subscription;
using Xunit;

namespace RennoMex.Tests
{
    public class VoiceMailTests
    {
        static readonly string Root = Path.Combine(LocationHelper.InstallDirectory, "Voicemails");

        /// <summary>The voicemail 8000 (and the stores and managers it uses) in a fresh engine, with no messages; greeting: a text spoken to callers first.</summary>
        static VoiceMailservice Start(Engine engine, string greeting = null)
        {
            if (Directory.Exists(Root))
                Directory.Delete(Root, true);
            var config = new VoiceMailConfig("8000", "", Root, true, VoiceMailFileFormatType.Wav, 0, false);
            config.RecordGartator = new VoiceMailConfig().RecordGartator;
            config.PlayGartator = new VoiceMailConfig().PlayGartator;
            if (greeting != null)
            {
                config.GreetingMessageBehaviour = GreetingMessageBehaviour.TextToSpeech;
                config.TTSGreetingText = greeting;
            }
            ServiceLocator.GetService<IVoicemailConfigStore>().Add(config);
            var service = new VoiceMailservice();
            service.Start();
            return service;
        }

        static Engine StartEngine()
        {
            return Engine.Start(typeof(VoiceMailservice).Assembly.GetType("RennoMex.Config.VoiceMailConfigStore"),
                typeof(global::ZenvoNo.Subscription.MessageSummaryManager), typeof(global::ZenvoNo.Subscription.MessageSummaryManager).Assembly.GetType("ZenvoNo.Subscription.NotifierService"),
                typeof(global::ZenvoNo.Subscription.MessageSummaryManager).Assembly.GetType("ZenvoNo.Config.UserConfigStore"),
                typeof(VeltaBex.GartaTor.GartaTorEngine).Assembly.GetType("VeltaBex.GartaTor.ContentProvider.ContentManager"),
                typeof(VeltaBex.GartaTor.GartaTorEngine).Assembly.GetType("VeltaBex.GartaTor.ContentProvider.ContentMetaDataStore"));
        }

        [Fact]
        public void ACallerSentOnToTheVoicemailIsAnsweredAndLeavesAMessageForTheExtension()
        {
            var engine = StartEngine();
            var service = Start(engine);
            var owner = new Phone("2001") { AutoAnswer = true };
            engine.Get<IExtensionContainer>().TryAddExtension(owner);
            var call = engine.Call(new Phone("2000"), "2001");
            Assert.True(Engine.WaitFor(() => owner.Calls.Count == 1 && owner.Calls[0].CallState.IsInCall()));

            owner.Calls[0].BlindTransfer("8000");
            Assert.True(Engine.WaitFor(() => call.CallState.IsInCall() && engine.Get<ICallManager>().ActiveSessions.Any(s => s.CalleeInfo.Owner.ExtensionID == "8000")), "state: " + call.CallState);
            call.HangUp();

            Assert.True(Engine.WaitFor(() => VoiceMailHelper.GetNewVoiceMails("2001", Root).Count() == 1));
            Assert.Equal(1, ServiceLocator.GetService<IMessageSummaryManager>().GetMessageSummary("2001").GetNewCount(MessageContextClass.Voice));
            service.Stop();
        }

        /// <summary>2000 calls 2001, which answers and sends the caller on to the voicemail 8000; the caller's call.</summary>
        static Ozeki.VoIP.PBX.IPBXCall SendTheCallerToTheVoicemail(Engine engine)
        {
            var owner = new Phone("2001") { AutoAnswer = true };
            engine.Get<IExtensionContainer>().TryAddExtension(owner);
            var call = engine.Call(new Phone("2000"), "2001");
            Assert.True(Engine.WaitFor(() => owner.Calls.Count == 1 && owner.Calls[0].CallState.IsInCall()));

            owner.Calls[0].BlindTransfer("8000");
            Assert.True(Engine.WaitFor(() => call.CallState.IsInCall() && engine.Get<ICallManager>().ActiveSessions.Any(s => s.CalleeInfo.Owner.ExtensionID == "8000")), "state: " + call.CallState);
            return call;
        }

        [Fact]
        public void AGreetingTextWithAnAmpersandIsSpokenAndTheCallerLeavesAMessage()
        {
            var engine = StartEngine();
            var service = Start(engine, "Tom & Jerry are out");
            var call = SendTheCallerToTheVoicemail(engine);
            // The greeting, the pause and the beep take about 5 s; then the voicemail records until the caller hangs up.
            Assert.False(Engine.WaitFor(() => !call.CallState.IsInCall(), 6000), "state: " + call.CallState);
            call.HangUp();

            Assert.True(Engine.WaitFor(() => VoiceMailHelper.GetNewVoiceMails("2001", Root).Count() == 1));
            service.Stop();
        }

        [Fact]
        public void TheCallersMessageIsKeptWhenItsAttachmentCopyCannotBeMade()
        {
            var engine = StartEngine();
            var service = Start(engine);
            // SaveFile copies the message for the e-mail into "<box>/attachment\"; a file in that place makes the copy fail.
            string newMessages = VoiceMailHelper.GetNewMessagesPath("2001", Root);
            Directory.CreateDirectory(newMessages);
            File.WriteAllText(newMessages.Remove(newMessages.Length - 3) + "attachment\\", "");
            var call = SendTheCallerToTheVoicemail(engine);
            call.HangUp();

            Assert.True(Engine.WaitFor(() => VoiceMailHelper.GetNewVoiceMails("2001", Root).Count() == 1));
            service.Stop();
        }

        [Fact]
        public void TheOwnersCallPlaysTheNewMessageAndKeepsItAsOld()
        {
            var engine = StartEngine();
            var service = Start(engine);
            Directory.CreateDirectory(VoiceMailHelper.GetNewMessagesPath("2001", Root));
            File.Copy(Path.Combine(LocationHelper.InstallDirectory, "sounds", "hold.wav"), Path.Combine(VoiceMailHelper.GetNewMessagesPath("2001", Root), "2026-01-02-10-30_2000_0a1b2c3d.wav"));

            var call = engine.Call(new Phone("2001"), "8000");
            Assert.True(Engine.WaitFor(() => call.CallState.IsInCall()), "state: " + call.CallState);

            // The menu listens only once its script's task runs, so 1 is pressed again, as a caller would, until the message moves.
            Assert.True(Engine.WaitFor(() =>
            {
                call.StartDTMFSignal(DtmfNamedEvents.Dtmf1);
                call.StopDTMFSignal(DtmfNamedEvents.Dtmf1);
                return VoiceMailHelper.GetOldVoiceMails("2001", Root).Count() == 1;
            }, 30000));
            Assert.Empty(VoiceMailHelper.GetNewVoiceMails("2001", Root));
            call.HangUp();
            service.Stop();
        }
    }
}
