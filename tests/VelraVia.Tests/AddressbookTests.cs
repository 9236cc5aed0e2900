using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using GarmeNia;
using GarmeNia.ServiceLocator;
using PluginTests;
using VelraVia.Config.Addressbook;
using VelraVia.Config.Providers;
using VelraVia.GUI.Controllers.Config;
using VelraVia.Providers;
using VelraVia.Providers.HTTP;
using VeltaBex.Addressbook;
using VeltaBex.Config.Addressbook;
using Xunit;

namespace VelraVia.Tests
{
    public class AddressbookTests
    {
        /// <summary>The token that sees every provider.</summary>
        private const string Token = "A48E64A2-CD69-4D31-B5CA-D8345FF7E5D3";

        /// <summary>The addressbook service over the local contacts, started as the service host starts it.</summary>
        private static IAddressbookService Start()
        {
            Engine.Start(new[] { "ZenvoNo.Config.UserConfigStore, ZenvoNo", "ZenvoNo.Config.ACLConfigStore, ZenvoNo", "ZenvoNo.SecurityToken.SecurityTokenConfigStore, ZenvoNo" }
                .Select(name => Type.GetType(name, true)).Concat(new[] { typeof(AddressbookCoreService), typeof(ProviderConfigStore), typeof(AddressbookConfigStore), typeof(MongoAddressbookProvider) }).ToArray());
            var service = ServiceLocator.GetService<IAddressbookService>();
            ((ICoreService)service).Start();
            return service;
        }

        /// <summary>Imported contacts are found by their number, which keeps its international '+'.</summary>
        [Fact]
        public void AnImportedContactIsFoundByItsNumber()
        {
            var service = Start();
            var number = "+31 20 " + new Random().Next(1000000, 9999999);
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(file, "FirstName;LastName;MobileTel\nIvo;Import;" + number + "\n");

            service.ImportRequest(file);

            var contact = service.GetEntryByPhoneNumber(number.Replace(" ", ""), Token);
            Assert.Equal("Ivo", contact.FirstName);
            Assert.Equal(number.Replace(" ", ""), contact.MobileTel);
        }

        /// <summary>A contact's edit form, posted with the contact's id, changes that contact and adds none.</summary>
        [Fact]
        public void AnEditedContactIsChangedInPlace()
        {
            var service = Start();
            var name = Guid.NewGuid().ToString("N");
            using (new WcfService(typeof(IAddressbookGUIService), Type.GetType("VeltaBex.Addressbook.AddressbookGUIService, VeltaBex", true)))
            using (var form = new AddressbookContactGeneratorController())
            {
                var http = new HttpContextWrapper(new HttpContext(new HttpRequest("", "http://localhost/AddressbookContactsGenerator/Receive", ""), new HttpResponse(TextWriter.Null)) { User = new GenericPrincipal(new GenericIdentity(Token), null) });
                form.ControllerContext = new ControllerContext(http, new RouteData(), form);

                form.Receive(new FormCollection { { "action", "add" }, { "FirstName", name }, { "LastName", "Old" } }, null);
                var added = service.GetEntriesPaged(service.GetProviders(Token).Select(p => p.Id).ToList(), 0, 100, true, new AddressbookFilter { FirstName = name }, Token).Items.Single();
                form.Receive(new FormCollection { { "action", "modify" }, { "FirstName", name }, { "LastName", "New" } }, added.id);

                var contact = service.GetEntriesPaged(service.GetProviders(Token).Select(p => p.Id).ToList(), 0, 100, true, new AddressbookFilter { FirstName = name }, Token).Items.Single();
                Assert.Equal(added.id, contact.id);
                Assert.Equal("New", contact.LastName);
            }
        }

        /// <summary>A page of contacts tells the total of all pages, so the grid's pager reaches the later ones.</summary>
        [Fact]
        public void APageOfContactsTellsTheTotalOfAllPages()
        {
            var service = Start();
            var name = Guid.NewGuid().ToString("N");
            for (int i = 0; i < 3; i++)
                service.AddAddressbookEntry(Token, new AddressbookEntry { FirstName = name, LastName = "Page" + i });

            var page = service.GetEntriesPaged(service.GetProviders(Token).Select(p => p.Id).ToList(), 0, 2, true, new AddressbookFilter { FirstName = name }, Token);

            Assert.Equal(2, page.Items.Count);
            Assert.Equal(3, page.RowCount);
        }

        /// <summary>An HTTP provider sends the search text whole and reads the web service's JSON answer, which names its charset.</summary>
        [Fact]
        public void AnHttpProviderSendsTheSearchWholeAndReadsItsJsonAnswer()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var url = "http://localhost:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            using (var web = new HttpListener())
            {
                web.Prefixes.Add(url);
                web.Start();
                string company = null;
                web.BeginGetContext(ar =>
                {
                    var context = web.EndGetContext(ar);
                    company = context.Request.QueryString["Company"];
                    var body = System.Text.Encoding.UTF8.GetBytes("{\"TotalRecords\":1,\"Entries\":[{\"id\":\"1\",\"FirstName\":\"Ann\"}]}");
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }, null);
                var config = new ProviderConfig("Web contacts", AddressbookProviderType.HTTP);
                foreach (var parameter in new Dictionary<string, string> { { "url", url }, { "methodtype", "GET" }, { "authenticationmode", "None" }, { "username", "" }, { "password", "" } })
                    config.Parameters.Add(new ConnectionParameter(parameter.Key, parameter.Value));

                var page = new HttpAddressbookProvider(config).GetEntriesPaged(0, 20, true, new AddressbookFilter { Company = "Smith & Sons" });

                Assert.Equal("Smith & Sons", company);
                Assert.Equal("Ann", page.Items.Single().FirstName);
            }
        }
    }
}
