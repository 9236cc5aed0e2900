using System;
using System.Collections.Generic;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using VeltaBex;
using VeltaBex.Config.DialPlan;
using VeltaBex.GUI.Dialplan;
using Xunit;

namespace ZenvoNo.Tests
{
    public class DialledNumberRuleTests
    {
        // A rule saved from the editor with "Send to extension specified by the dialed number" (posted as
        // DESTINATION_RECEPTION) sends a call to the dialled extension.
        [Fact]
        public void ARuleToTheDialledNumberRoutesTheCallThere()
        {
            var pbx = Pbx.StartModule(() =>
            {
                var editor = new RuleEditorModel { FilterType = RuleFilterType.Inbound, SourceType = SourceType.Any, RingTime = 5, RuleEnabled = true,
                    DestinationType = (DestinationType)Enum.Parse(typeof(DestinationType), "DESTINATION_RECEPTION") };
                ServiceLocator.GetService<IDialplanConfigStore>().Add(editor.ToRuleInfo(new List<string>(), new List<string>()));
            });
            try
            {
                var desk = new Phone("700");
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(desk);
                var call = ServiceLocator.GetService<IPBXCallFactory>().CreateServerCall(SystemExtension.Instance, "700");

                ServiceLocator.GetService<ICallManager>().RouteCall(call);

                Assert.Single(desk.Calls);
            }
            finally
            {
                pbx.Stop();
            }
        }
    }
}
