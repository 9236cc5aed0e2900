using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Xml.Linq;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX;
using VeltaBex.GartaTor;
using VeltaBex.GartaTor.Commands.ApiExtension;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VeltaBex.Tests
{
    public class GartaTorEngineTests : IDisposable
    {
        public GartaTorEngineTests()
        {
            Services.Start(typeof(LocationHelper));
        }

        public void Dispose()
        {
            ServiceLocator.ResetServiceResolver();
        }

        [Fact]
        public void ScriptWithVariableLoopAndExitRunsToTheExit()
        {
            var context = new CommandContext((IPBXCall)null);
            var engine = new GartaTorEngine(context);
            var completed = new ManualResetEventSlim();
            CommandResult error = null;
            engine.Completed += (s, e) => completed.Set();
            engine.ErrorOccured += (s, e) => error = e.CommandResult;
            engine.SetVar("last", "30");

            engine.RunBatch("<GartaTor><Array id=\"nums\"><item>10</item><item>20</item><item>$last</item></Array>" +
                            "<Foreach source=\"nums\"><Var id=\"seen\" value=\"n$item\"/></Foreach>" +
                            "<Exit/><Var id=\"seen\" value=\"after exit\"/></GartaTor>");

            Assert.True(completed.Wait(10000));
            Assert.Null(error);
            Assert.Equal("n30", context.GetVar("seen"));
            Assert.True(context.Terminated);
        }

        [Fact]
        public void AVariableDoesNotReplaceTheStartOfALongerOne()
        {
            var context = new CommandContext((IPBXCall)null);
            var engine = new GartaTorEngine(context);
            var completed = new ManualResetEventSlim();
            engine.Completed += (s, e) => completed.Set();
            engine.SetVar("num", "1");
            engine.SetVar("number", "2");

            engine.RunBatch("<GartaTor><Var id=\"seen\" value=\"$number\"/></GartaTor>");

            Assert.True(completed.Wait(10000));
            Assert.Equal("2", context.GetVar("seen"));
        }

        /// <summary>A call that answers every member and raises nothing.</summary>
        private class AnyCall : RealProxy
        {
            public AnyCall() : base(typeof(IPBXCall)) { }
            public override IMessage Invoke(IMessage msg) { return new ReturnMessage(null, null, 0, null, (IMethodCallMessage)msg); }
        }

        /// <summary>A beep completes when its tone has played, so the next command does not cut it off.</summary>
        [Fact]
        public void ABeepCompletesWhenItsToneHasPlayed()
        {
            var beep = new BeepCommand();
            var completed = new ManualResetEventSlim();
            beep.Completed += (s, e) => completed.Set();

            Assert.Equal((int)ResponseCodes.Ok, beep.Start(new CommandContext((IPBXCall)new AnyCall().GetTransparentProxy())).Code);

            Assert.False(completed.IsSet);
            Assert.True(completed.Wait(5000));
        }

        [Fact]
        public void ScriptWithSyntaxErrorIsRefused()
        {
            var engine = new GartaTorEngine(new CommandContext((IPBXCall)null));
            var completed = new ManualResetEventSlim();
            CommandResult error = null;
            engine.Completed += (s, e) => completed.Set();
            engine.ErrorOccured += (s, e) => error = e.CommandResult;

            Assert.Equal((int)ResponseCodes.ParseError, engine.IsValidSyntax("<GartaTor><Var id=\"a\" value=\"1\"></GartaTor>", false).Code);
            engine.RunBatch("<GartaTor><Var id=\"a\" value=\"1\"></GartaTor>");

            Assert.True(completed.Wait(10000));
            Assert.Equal((int)ResponseCodes.ParseError, error.Code);
        }

        /// <summary>A parse error quoting markup comes back as well-formed XML that holds the message as it is.</summary>
        [Fact]
        public void AResultWhoseMessageQuotesMarkupIsWellFormedXml()
        {
            var result = new GartaTorEngine(new CommandContext((IPBXCall)null)).IsValidSyntax("<Dial/>", false);

            Assert.Equal(result.Message, XDocument.Parse(result.ToXml()).Root.Element("Message").Value);
        }
    }
}
