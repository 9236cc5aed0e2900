using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using onvif10_device;
using onvif10_media;
using Xunit;

namespace onvif10device.Tests
{
    public class OnvifClientTests
    {
        private static readonly Binding Soap12 = new CustomBinding(new TextMessageEncodingBindingElement(MessageVersion.Soap12, Encoding.UTF8), new HttpTransportBindingElement());

        /// <summary>
        /// A device on a free local port that answers one request with the given SOAP body; gives
        /// back the request it got.
        /// </summary>
        private static string Device(string answer, Action<EndpointAddress> call)
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/onvif/";
            free.Stop();
            using (var listener = new HttpListener { Prefixes = { url } })
            {
                listener.Start();
                var device = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    var request = new StreamReader(context.Request.InputStream).ReadToEnd();
                    var data = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\"><s:Body>" + answer + "</s:Body></s:Envelope>");
                    context.Response.ContentType = "application/soap+xml; charset=utf-8";
                    context.Response.OutputStream.Write(data, 0, data.Length);
                    context.Response.Close();
                    return request;
                });
                call(new EndpointAddress(url));
                return device.Result;
            }
        }

        [Fact]
        public void GetDeviceInformationSendsItsElementAndReadsTheAnswer()
        {
            GetDeviceInformationResponse info = null;
            var request = Device("<tds:GetDeviceInformationResponse xmlns:tds=\"http://www.onvif.org/ver10/device/wsdl\"><tds:Manufacturer>Acme</tds:Manufacturer><tds:Model>Cam-1</tds:Model></tds:GetDeviceInformationResponse>",
                address => info = new DeviceClient(Soap12, address).GetDeviceInformation(new GetDeviceInformationRequest()));

            Assert.Contains("<GetDeviceInformation xmlns=\"http://www.onvif.org/ver10/device/wsdl\"", request);
            Assert.Equal(new[] { "Manufacturer=Acme", "Model=Cam-1" }, info.Any.Select(e => e.LocalName + "=" + e.InnerText));
        }

        [Fact]
        public void GetStreamUriSendsTheProfileTokenAndReadsTheMediaUri()
        {
            var token = new XmlDocument().CreateElement("ProfileToken", "http://www.onvif.org/ver10/media/wsdl");
            token.InnerText = "profile_1";
            GetStreamUriResponse stream = null;
            var request = Device("<trt:GetStreamUriResponse xmlns:trt=\"http://www.onvif.org/ver10/media/wsdl\" xmlns:tt=\"http://www.onvif.org/ver10/schema\"><trt:MediaUri><tt:Uri>rtsp://127.0.0.1/profile_1</tt:Uri></trt:MediaUri></trt:GetStreamUriResponse>",
                address => stream = new MediaClient(Soap12, address).GetStreamUri(new GetStreamUriRequest { Any = new[] { token } }));

            Assert.Contains("<GetStreamUri xmlns=\"http://www.onvif.org/ver10/media/wsdl\"><ProfileToken>profile_1</ProfileToken></GetStreamUri>", request);
            Assert.Equal("rtsp://127.0.0.1/profile_1", stream.Any.Single().InnerText);
        }
    }
}
