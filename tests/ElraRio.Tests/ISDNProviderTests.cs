using System;
using System.Collections.Generic;
using System.Linq;
using ElraRio;
using GarmeNia.ServiceLocator;
using Mommosoft.Capi;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Dialplan;
using Ozeki.VoIP.PBX.Services;
using PluginTests;
using VeltaBex.Config.ISDN;
using VeltaBex.NotificationManager;
using Xunit;

namespace ElraRio.Tests
{
    public class ISDNProviderTests
    {
        [System.ComponentModel.Composition.Export(typeof(INotificationManager))]
        public class Notifications : INotificationManager
        {
            public event EventHandler<StateChangedEventArgs> EntityStateChanged;
            public void SendNotification(NotificationMessageType messageType, string sourceName, string extraInformation = null) { }
            public void ExtensionStateChanged(bool connected, string extension) { }
            public void OutsideLineStateChanged(bool connected, string extension) { }
        }

        [Fact]
        public void AnIsdnCallIsRoutedToTheCalledExtension()
        {
            var engine = Engine.Start(typeof(ISDNProviderConfigStore), typeof(Notifications));
            var phone = new Phone("100");
            engine.Get<IExtensionContainer>().TryAddExtension(phone);
            ServiceLocator.GetService<IISDNProviderConfigStore>().Add(new ISDNProviderInfo { ID = "isdn1", Device = "1", PhoneNumbers = "5550100" });
            var service = new ISDNProviderService();
            service.Start();
            try
            {
                var line = new CapiApplication(2048, 1, 7, 2048);
                line.Controllers[0].Connect("0612345678", "100", CIPServices.CF_ATT_VOICE, B1Protocol.Telephony_56000, B2Protocol.Transparent, B3Protocol.Transparent);

                Assert.True(Engine.WaitFor(() => phone.Calls.Count == 1));
                Assert.Equal("100", phone.Calls[0].DialInfo.Dialed);
                Assert.Equal("0612345678", phone.Calls[0].DialInfo.CallerID);
            }
            finally
            {
                service.Stop();
            }
        }

        [Fact]
        public void ACallOutOnTheLineComesBackInAnsweredCarriesDtmfAndLeavesTheLineFree()
        {
            var engine = Engine.Start(typeof(ISDNProviderConfigStore), typeof(Notifications));
            var caller = new Phone("200");
            var called = new Phone("100") { AutoAnswer = true };
            engine.Get<IExtensionContainer>().TryAddExtension(caller);
            engine.Get<IExtensionContainer>().TryAddExtension(called);
            ServiceLocator.GetService<IISDNProviderConfigStore>().Add(new ISDNProviderInfo { ID = "isdn1", Device = "1", PhoneNumbers = "5550100" });
            var service = new ISDNProviderService();
            service.Start();
            try
            {
                // The loopback card answers at once: each call must still reach the caller as answered and end with the line free.
                for (int i = 1; i <= 5; i++)
                {
                    var call = engine.Get<IPBXCallFactory>().CreateServerCall(caller, "100");
                    engine.Get<ICallManager>().RouteCall(call, new Destination("isdn1") { DialInfo = new DialInfo("100", "200") });
                    Assert.True(Engine.WaitFor(() => call.CallState == CallState.InCall), "call " + i + ": " + call.CallState);
                    var keys = "";
                    called.Calls[i - 1].DtmfReceived += (s, e) => keys += DtmfNamedEventConverter.DtmfNamedEventsToString(e.Item.Signal.Signal);
                    call.StartDTMFSignal(DtmfNamedEvents.Dtmf7);
                    call.StopDTMFSignal(DtmfNamedEvents.Dtmf7);
                    Assert.True(Engine.WaitFor(() => keys == "7"));
                    call.HangUp();
                    Assert.True(Engine.WaitFor(() => !engine.Get<ICallManager>().ActiveSessions.Any()));
                }
            }
            finally
            {
                service.Stop();
            }
        }
    }
}
