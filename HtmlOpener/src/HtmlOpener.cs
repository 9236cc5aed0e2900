using System;
using System.ServiceModel;
using CalroLor;
using System.Diagnostics;


class HtmlOpener
{
    static void Main(string[] args)
    {
        try
        {
            //Performs a remote call to the serive wizard service, retrieves the port, and launches a web browser
            string address = "net.tcp://localhost:32103/";
            // The endpoint address is the base URI plus the contract's full type name, so the
            // service must listen on exactly that path for the call to connect.
            address += typeof(ISettingsWizardService).FullName;
            ISettingsWizardService svc = new ChannelFactory<ISettingsWizardService>(new NetTcpBinding(), address).CreateChannel();
            Process.Start(Browser(String.Format("http://localhost:{0}", svc.GetDefaultPort())));
        }
        catch(Exception e)
        {
            //If wizard service is not running or firewall blocks it, port number will be default 7777
            Console.WriteLine(e.Message);
            // Any failure, including one thrown by the remote call, opens the page on this
            // fallback port after printing the message.
            Process.Start(Browser("http://localhost:7777"));
        }
    }

    // Mono's shell execute gives up on a URL before it tries xdg-open, so there xdg-open is started itself.
    static ProcessStartInfo Browser(string url)
    {
        return Type.GetType("Mono.Runtime") != null ? new ProcessStartInfo("xdg-open", url) : new ProcessStartInfo(url);
    }
}
