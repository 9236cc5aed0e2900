using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GarmeNia;
using GarmeNia.Database;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using OzDatabasePlugin.Config;
using PluginTests;
using Xunit;

namespace OzDatabasePlugin.Tests
{
    public class CallReporterTests
    {
        /// <summary>
        /// A call reporter named by the user (an ID of any length) starts its task with the database service, and
        /// reports each ended call; while its database is not reachable the statement waits in its backup file.
        /// </summary>
        [Theory]
        [InlineData("db1")]
        [InlineData("SQLReporter1")]
        public void ACallReporterReportsEveryCall(string id)
        {
            var engine = Engine.Start(typeof(DatabaseConfigStore), typeof(TaskContainer), typeof(DatabaseService));
            var backup = Path.Combine(Path.GetDirectoryName(typeof(DatabaseService).Assembly.Location), "ReportBackup-" + id + ".sql");
            File.Delete(backup);
            ServiceLocator.GetServices<ICoreService>().Single(s => s is DatabaseService).Start();

            ServiceLocator.GetService<IDatabaseConfigStore>().Add(new ReportDatabaseConfig { ID = id, Enabled = true, DataSource = DataSourceType.MySQL,
                ConnectionString = "Server=127.0.0.1;Port=1;Database=pbx;Uid=pbx;Pwd=pbx;" });
            Assert.True(Engine.WaitFor(() => ServiceLocator.GetService<ITaskContainer>().TaskGet(id) != null));

            engine.Get<Ozeki.VoIP.PBX.Services.IExtensionContainer>().TryAddExtension(new Phone("203") { AutoAnswer = true });
            var call = engine.Call(new Phone("103"), "203");
            Assert.True(Engine.WaitFor(() => call.CallState == CallState.InCall));
            call.HangUp();

            Assert.True(Engine.WaitFor(() => File.Exists(backup) && File.ReadAllText(backup).Contains("source = 103")));
            Assert.Contains("INSERT INTO ozpbxcalls", File.ReadAllText(backup));
        }

        /// <summary>A reported call's starttime is when the call began, not when it ended and its row was written.</summary>
        [Fact]
        public void AReportedCallStartsWhenTheCallBegan()
        {
            var engine = Engine.Start(typeof(DatabaseConfigStore), typeof(TaskContainer), typeof(DatabaseService));
            var backup = Path.Combine(Path.GetDirectoryName(typeof(DatabaseService).Assembly.Location), "ReportBackup-db2.sql");
            File.Delete(backup);
            ServiceLocator.GetServices<ICoreService>().Single(s => s is DatabaseService).Start();
            ServiceLocator.GetService<IDatabaseConfigStore>().Add(new ReportDatabaseConfig { ID = "db2", Enabled = true, DataSource = DataSourceType.MySQL,
                ConnectionString = "Server=127.0.0.1;Port=1;Database=pbx;Uid=pbx;Pwd=pbx;" });
            Assert.True(Engine.WaitFor(() => ServiceLocator.GetService<ITaskContainer>().TaskGet("db2") != null));

            engine.Get<Ozeki.VoIP.PBX.Services.IExtensionContainer>().TryAddExtension(new Phone("204") { AutoAnswer = true });
            var call = engine.Call(new Phone("104"), "204");
            Assert.True(Engine.WaitFor(() => call.CallState == CallState.InCall));
            var answered = DateTime.Now;
            System.Threading.Thread.Sleep(2500);
            call.HangUp();

            Assert.True(Engine.WaitFor(() => File.Exists(backup) && File.ReadAllText(backup).Contains("source = 104")));
            var start = DateTime.Parse(Regex.Match(File.ReadAllText(backup), @"starttime = ([\d-]+ [\d:]+)").Groups[1].Value);
            Assert.True(start <= answered, "starttime " + start + ", answered " + answered);
        }
    }
}
