/*
 * Opens a TCP connection to an SMTP host and returns the first reply the server sends, so a host
 * can be checked for an answer. DoTelnet connects, then ReadOut starts an asynchronous read that
 * Callback completes and waits at most one second for it.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace TalnoTro
{
    /// <summary>
    /// Help class for SMTP server test.
    /// </summary>
    public class Telnet
    {
        /// <summary>
        /// Reused for every read, so a reply is cut off at 1024 bytes.
        /// </summary>
        private byte[] readBuffer = new byte[1024];
        /// <summary>
        /// tcpClient and stream hold the connection of the current DoTelnet call. Each call
        /// replaces them and disposes them on return.
        /// </summary>
        private NetworkStream stream;
        private TcpClient tcpClient;
        private byte[] writeBuffer;

        private void WriteIn(string input)
        {
            if (stream.CanWrite)
            {
                writeBuffer = Encoding.ASCII.GetBytes(input);
                stream.Write(writeBuffer, 0, writeBuffer.Length);
            }
        }

        private string ReadOut()
        {

            string output = null;
            try
            {
                if (stream.CanRead)
                {
                    // The read is started asynchronously so the wait below can give up after 1000
                    // ms. A server that sends nothing yields null instead of blocking.
                    IAsyncResult result = stream.BeginRead(readBuffer, 0, readBuffer.Length, new AsyncCallback(Callback), stream);
                    if (!result.AsyncWaitHandle.WaitOne(1000))
                    {
                        return null;
                    }
                    output = Encoding.ASCII.GetString(readBuffer).Trim();
                }
            }
            catch (Exception)
            { }

            return output;
        }

        /// <summary>
        /// Completes the read started in ReadOut; errors from EndRead are ignored here.
        /// </summary>
        private void Callback(IAsyncResult ar)
        {
            try
            {
                ((NetworkStream)ar.AsyncState).EndRead(ar);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Test SMTP server.
        /// </summary>
        /// <param name="host">SMTP Server.</param>
        /// <param name="port">SMTP port.</param>
        /// <param name="username">Username.</param>
        /// <param name="password">Password.</param>
        public string DoTelnet(string host, int port, string username = "", string password = "")
        {
            // Returned when connecting or reading throws, since every exception skips to the end.
            string ret = "Cannot connect to the server";
            try
            {
                using (tcpClient = new TcpClient())
                {
                    tcpClient.Connect(host, port);
                    using (stream = tcpClient.GetStream())
                    {
                        // The greeting is returned as read, such as a line starting with 220, or
                        // null if none arrived within a second.
                        string reply = ReadOut();
                        if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(username) || (reply != null && reply.StartsWith("220")))
                        {
                            return reply;
                        }
                        return reply;
                    }
                }
            }
            catch (SocketException)
            {
            }
            catch (Exception)
            {
            }

            return ret;
        }
    }
}
