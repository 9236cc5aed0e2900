using System;
using System.IO;
using MelleTra.CallRecording;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using PluginTests;
using VeltaBex.Config.CallRecording;
using Xunit;

namespace MelleTra.Tests
{
    public class CallRecordingTests
    {
        /// <summary>An answered call recorded as MP4 without video gives the caller's and the callee's file.</summary>
        [Fact]
        public void AnMp4RecordingWithoutVideoWritesBothFiles()
        {
            var engine = Engine.Start();
            ISession session = null;
            engine.Get<ICallManager>().SessionCreated += (s, e) => session = e.Item;
            engine.Get<IExtensionContainer>().TryAddExtension(new Phone("205") { AutoAnswer = true });
            var call = engine.Call(new Phone("105"), "205");
            Assert.True(Engine.WaitFor(() => call.CallState == CallState.InCall));
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

            var recording = new ConnectorContext(session, new CallRecordingConfig { RecordingFormat = RecordingFormat.MP4, RecordVideo = false, RecordingPath = dir });
            recording.Start();
            recording.Stop();

            Assert.Equal(2, Directory.GetFiles(dir, "*.mp4").Length);
            call.HangUp();
        }
    }
}
