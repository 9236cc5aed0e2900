using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GarmeNia;
using GarmeNia.NotificationManager;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using VeltaBex.GartaTor.ContentProvider;
using Xunit;

namespace VeltaBex.Tests
{
    public class ContentManagerTests : IDisposable
    {
        private readonly HttpListener _server = new HttpListener();
        private readonly byte[] _audio = { 82, 73, 70, 70, 1, 2, 3, 4, 5, 6, 7, 8 };
        private int _requests;

        public ContentManagerTests()
        {
            var assembly = typeof(IContentManager).Assembly;
            Services.Start(typeof(LocationHelper), typeof(SettingsManager), typeof(EventNotificationManager),
                assembly.GetType("VeltaBex.GartaTor.ContentProvider.ContentManager"),
                assembly.GetType("VeltaBex.GartaTor.ContentProvider.ContentMetaDataStore"));

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server.Prefixes.Add("http://localhost:" + Port + "/");
            _server.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private int Port { get; set; }

        private void Serve()
        {
            while (_server.IsListening)
            {
                try
                {
                    var context = _server.GetContext();
                    Interlocked.Increment(ref _requests);
                    context.Response.AddHeader("Cache-Control", "max-age=600");
                    context.Response.ContentLength64 = _audio.Length;
                    context.Response.OutputStream.Write(_audio, 0, _audio.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        public void Dispose()
        {
            _server.Close();
            ServiceLocator.ResetServiceResolver();
        }

        [Fact]
        public void AudioFromUrlIsDownloadedOnceThenServedFromTheCache()
        {
            var contentManager = ServiceLocator.GetService<IContentManager>();
            string url = "http://localhost:" + Port + "/prompt-" + Guid.NewGuid().ToString("N") + ".wav";
            ContentFileMetaData downloaded = null;
            var done = new ManualResetEventSlim();

            Assert.Equal(UrlContentResult.Downloading, contentManager.GetContentFromUrl(url, m => { downloaded = m; done.Set(); }));
            Assert.True(done.Wait(10000));
            Assert.Equal(_audio, File.ReadAllBytes(downloaded.GetFullPath()));
            int requests = _requests;

            Assert.Equal(UrlContentResult.CachedContent, contentManager.GetContentFromUrl(url, m => { }));
            Assert.Equal(requests, _requests);
        }
    }
}
