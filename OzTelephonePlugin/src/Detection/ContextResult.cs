/*
 * Carries one probe's outcome to ContextFinished handlers; a null IpAddress means no device is
 * reported.
 */
using System;

namespace OzTelephonePlugin.Detection
{
    public class ContextResult : EventArgs
    {
        string _ipAddress;
        string _userAgent;

        int _port;

        public string IpAddress { get { return _ipAddress; } }
        public string UserAgent { get { return _userAgent; } }
        public int Port { get { return _port; } }

        /// <summary>
        /// Used for no-reply outcomes, which leaves Port at 0.
        /// </summary>
        public ContextResult(string ipAddress, string userAgent)
        {
            _ipAddress = ipAddress;
            _userAgent = userAgent;            
        }

        public ContextResult(string ipAddress, int port, string userAgent)
            :
            this(ipAddress, userAgent)
        {
            _port = port;
        }
    }
}
