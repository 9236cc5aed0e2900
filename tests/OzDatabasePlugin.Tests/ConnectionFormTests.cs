using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;
using GarmeNia.Database;
using GarmeNia.ServiceLocator;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.GUI.Controllers;
using OzDatabasePlugin.GUI.Providers;
using PluginTests;
using Xunit;
using static PluginTests.ConfigFormPage;

namespace OzDatabasePlugin.Tests
{
    public class ConnectionFormTests
    {
        /// <summary>The call reporter's form controller with its GUI service in process, made without its constructor, which opens WCF channels to the service host.</summary>
        class ReporterForm : SqlReporterExtensionConfigGeneratorController
        {
            public static ReporterForm Create()
            {
                var form = (ReporterForm)FormatterServices.GetUninitializedObject(typeof(ReporterForm));
                form.GUIService = new SqlReporterGUIService();
                var http = new HttpContextWrapper(new HttpContext(new SimpleWorkerRequest("/", Path.GetTempPath(), "SqlReporterConfigGenerator/Index", "", TextWriter.Null)));
                var route = new RouteData();
                route.Values["controller"] = "SqlReporterConfigGenerator";
                form.ControllerContext = new ControllerContext(new RequestContext(http, route), form);
                return form;
            }
        }

        // The call reporter's connection string, drawn by the connection view, is typed and the form is posted as
        // the page draws it: the field goes once, and the reporter stores the string as typed.
        [Fact]
        public void AConnectionStringFromItsCustomViewIsPostedOnceAndStoredAsTyped()
        {
            Engine.Start(typeof(DatabaseConfigStore));
            ServiceLocator.GetService<IDatabaseConfigStore>().Add(new ReportDatabaseConfig { ID = "SQLReporter1", Enabled = true, DataSource = DataSourceType.MySQL,
                ConnectionString = "Server=127.0.0.1;Port=1;Database=pbx;Uid=pbx;Pwd=pbx;" });
            var form = ReporterForm.Create();

            var posted = Posted(Render((ViewResult)form.Index("SQLReporter1"), form.ControllerContext));
            Assert.Single(posted.GetValues("ConnectionString"));
            posted["ConnectionString"] = "Server=127.0.0.1;Port=3306;Database=pbx;Uid=pbx;Pwd=pbxpw;";
            form.Receive(new FormCollection(posted));

            Assert.Equal("Server=127.0.0.1;Port=3306;Database=pbx;Uid=pbx;Pwd=pbxpw;", ServiceLocator.GetService<IDatabaseConfigStore>().Get("SQLReporter1").ConnectionString);
        }

        // Install draws the connection name (the item's ID) to be typed; Configure draws it read-only.
        [Fact]
        public void TheConnectionNameIsTypedOnInstallAndReadOnlyOnConfigure()
        {
            Engine.Start(typeof(DatabaseConfigStore));
            ServiceLocator.GetService<IDatabaseConfigStore>().Add(new ReportDatabaseConfig { ID = "Reports", DataSource = DataSourceType.MySQL, ConnectionString = "" });
            Func<string, string> nameField = id => { var form = ReporterForm.Create(); return Regex.Match(Render((ViewResult)form.Index(id), form.ControllerContext), "<input[^>]*name=\"ID\"[^>]*>").Value; };

            string install = nameField(null);
            Assert.StartsWith("<input", install);
            Assert.DoesNotContain("readonly", install);
            Assert.Contains("readonly=\"readonly\"", nameField("Reports"));
        }
    }
}
