using System.Net;
using System.Threading;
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
        public void AKeyPressedOnASIPPhoneBySIPInfoIsTheIvrMenusChoice()
        {
            var engine = Engine.Start(typeof(GartaTorExtensionConfigStore));
            int port = engine.Listen();
            ServiceLocator.GetService<IGartaTorExtensionConfigStore>().Add(new GartaTorExtensionConfig { ID = "700", Enabled = true, IncomingGartaTor =
                "<Response><UserInput timeout=\"30\"><Inputs><Input key=\"1\"><BlindTransfer target=\"2002\" /></Input></Inputs></UserInput></Response>" });
            var sales = new Phone("2002");
            engine.Get<IExtensionContainer>().TryAddExtension(sales);
            var service = new IVRExtensionService();
            service.Start();
            try
            {
                using (var phone = new SipAgent { Peer = new IPEndPoint(IPAddress.Loopback, port) })
                {
                    phone.Request("REGISTER", "sip:2000@127.0.0.1", "2000", "reg", 1, "Expires: 60\r\n");
                    phone.Receive("SIP/2.0 200");
                    phone.Request("INVITE", "sip:700@127.0.0.1:" + port, "2000", "ivr", 1);
                    // The menu waits for a key once the IVR has the call: 1 is pressed until the call goes on to 2002.
                    for (int cseq = 2; cseq < 40 && sales.Calls.Count == 0; cseq++)
                    {
                        phone.Request("INFO", "sip:700@127.0.0.1:" + port, "2000", "ivr", cseq, "Content-Type: application/dtmf-relay\r\n", "Signal=1\r\nDuration=160\r\n");
                        phone.Receive("SIP/2.0 200", cseq + " INFO");
                        Thread.Sleep(100);
                    }
                    Assert.Equal("2000", Assert.Single(sales.Calls).DialInfo.CallerID);
                }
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
