using System;
using System.Threading;
using System.Xml.Linq;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX;
using VeltaBex.GartaTor;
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
