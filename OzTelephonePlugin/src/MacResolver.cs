/*
 * Looks up a MAC address for an IP by pinging the host and then reading the system ARP table
 * through cmd and arp -a; any failure yields null.
 */
using System.Net;
using System.Net.NetworkInformation;
using System;
using System.Text;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace OzTelephonePlugin
{
    public class MacResolver
    {
        /// <summary>
        /// Tries to resolve the corresponding MAC address from a specified IP address.
        /// </summary>
        /// <param name="ipAddress">IP address belonging to the MAC address.</param>
        /// <returns>The MAC address corresponding to the IP address, in case of failure null.</returns>
        public static string Resolve(string ipAddress)
        {
            Ping pingSender = new Ping();
            string macaddress = null;

            try
            {
                // Any ping failure, including an unparsable address, is ignored; the ping only
                // prompts the host to resolve the address into its ARP table before it is read.
                pingSender.Send(IPAddress.Parse(ipAddress), 500, Encoding.ASCII.GetBytes("OZEKI XE"));
            }
            catch
            {

            }

            IPAddress parsedAddress;
            if (!IPAddress.TryParse(ipAddress, out parsedAddress))
                return macaddress;

            try
            {
                Process pProcess = new Process();

                pProcess.StartInfo.UseShellExecute = false;
                pProcess.StartInfo.RedirectStandardOutput = true;
                pProcess.StartInfo.FileName = "cmd";
                pProcess.StartInfo.Arguments = " /C arp -a | findstr /r " + parsedAddress;

                pProcess.Start();

                string strOutput = pProcess.StandardOutput.ReadToEnd();
                pProcess.WaitForExit();

                string[] substrings = strOutput.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var substring in substrings)
                {
                    if (Regex.IsMatch(substring, @"\b" + ipAddress + @"\b"))
                    {
                        // The MAC is read as 17 characters from column 24, and lines shorter than
                        // 41 characters (24 + 17) are skipped.
                        if (substring.Length >= 41)
                            macaddress = substring.Substring(24, 17);
                    }
                }
            }
            catch
            {

            }
            return macaddress;
        }
    }
}
