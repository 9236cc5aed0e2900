using BeltaLix;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using PluginTests;
using VeltaBex.Config.GartatorExtension;
using Xunit;

namespace BeltaLix.Tests
{
    public class IVRTests
    {
        [Fact]
        public void AnIvrWhoseScriptIsInvalidRejectsItsCalls()
        {
            var engine = Engine.Start(typeof(GartaTorExtensionConfigStore));
            var store = ServiceLocator.GetService<IGartaTorExtensionConfigStore>();
            store.Add(new GartaTorExtensionConfig { ID = "700", Enabled = true, IncomingGartaTor = "<Response><Hangup /></Response>" });
            store.Add(new GartaTorExtensionConfig { ID = "701", Enabled = true, IncomingGartaTor = "<Response><Hangup>" });
            var service = new IVRExtensionService();
            service.Start();
            try
            {
                Assert.True(((IVRExtension)engine.Get<IExtensionContainer>().GetExtension("700")).IsValidGartaTor);

                var call = engine.Call(new Phone("101"), "701");

                Assert.True(Engine.WaitFor(() => call.CallState == CallState.Busy));
            }
            finally
            {
                service.Stop();
            }
        }

        [Fact]
        public void AnIncomingCallWaitingForItsScriptIsAnsweredByTheScript()
        {
            var engine = Engine.Start(typeof(GartaTorExtensionConfigStore));
            ServiceLocator.GetService<IGartaTorExtensionConfigStore>().Add(new GartaTorExtensionConfig { ID = "700", Enabled = true, IncomingGartaTor = "<Response><Delay>1</Delay><Hangup /></Response>" });
            var service = new IVRExtensionService();
            service.Start();
            try
            {
                var call = engine.Call(new Phone("101"), "700");

                Assert.True(Engine.WaitFor(() => call.CallState.IsInCall()), "state: " + call.CallState);
                Assert.True(Engine.WaitFor(() => call.CallState == CallState.Completed), "state: " + call.CallState);
            }
            finally
            {
                service.Stop();
            }
        }
    }
}
