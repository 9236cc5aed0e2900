// Stand-in for the maker's licence activation server (outside code that can't be had). It listens
// on this machine (default http://localhost:32104/activation/, the default of the licence
// manager's ActivationServerUrl setting) and answers every activation request with "REFUSED".
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace ActivationServer
{
    public class ActivationServerStandIn : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public ActivationServerStandIn(string prefix = "http://localhost:32104/activation/")
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                try
                {
                    var context = listener.GetContext();
                    var answer = Encoding.UTF8.GetBytes("REFUSED");
                    context.Response.ContentType = "text/plain";
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // The listener was stopped.
                }
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            using (new ActivationServerStandIn(args.Length > 0 ? args[0] : "http://localhost:32104/activation/"))
            {
                Console.WriteLine("Activation server stand-in: every activation is refused. Enter ends it.");
                Console.ReadLine();
            }
        }
    }
}
