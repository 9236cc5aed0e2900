/*
 * Sends a recording file to a web server as an HTTP POST through WebClient. The call metadata
 * travels in custom headers. If both a username and a password are set, they are sent as a
 * NetworkCredential; otherwise the process's default credentials are used. UploadFile returns true
 * when no exception occurs and returns false after logging any exception.
 */
using System;
using System.Net;
using System.Text;
using log4net;
using GarmeNia;
using VeltaBex.Config.CallRecording;
using VeltaBex.Log;

namespace MelleTra.CallRecording
{
    /// <summary>
    /// WebServerUploader implements this through its public Username and Password properties.
    /// </summary>
    interface ICredential
    {
        string Username { get; }
        string Password { get; }
    }

    class WebServerUploader : ICredential
    {
        private readonly ILog logger;

        /// <summary>
        /// Passing null for both username and password makes UploadFile fall back to default
        /// credentials.
        /// </summary>
        public WebServerUploader(string address, ILog my_logger)
            : this(address, null, null, my_logger)
        {
        }

        public WebServerUploader(string address, string username, string password, ILog my_logger)
        {
            Address = address;
            Username = username;
            Password = password;
            logger = my_logger;
        }


        public bool UploadFile(ResendObjectConfig resend_object_config)
        {
            try
            {
                // A username set without a password, or a password without a username, still
                // counts as unset.
                bool PasswordIsSet = Username != null && Password != null;

                using (var client = new WebClient())
                {
                    client.Headers.Add("Content-Type", "binary/octet-stream");

                    client.Headers.Add("SessionID", resend_object_config.SessionID);
                    client.Headers.Add("DialedNumber", resend_object_config.DialedNumber);
                    client.Headers.Add("Caller", resend_object_config.Caller);
                    client.Headers.Add("DurationInSeconds", resend_object_config.DurationInSeconds.ToString());
                    client.Headers.Add("Filename", resend_object_config.ID);
                    // Formatted with the current culture's short date and long time patterns.
                    client.Headers.Add("StartTime", string.Format("{0} {1}", resend_object_config.StartTime.ToShortDateString(), resend_object_config.StartTime.ToLongTimeString()));

                    if (PasswordIsSet)
                        client.Credentials = new NetworkCredential(Username, Password);
                    else
                        client.Credentials = CredentialCache.DefaultCredentials;

                    // The item's ID is used both as the local path of the file to send and as the
                    // Filename header.
                    var response_in_bytes = client.UploadFile(Address, "POST", resend_object_config.ID);

                    var response = Encoding.UTF8.GetString(response_in_bytes, 0, response_in_bytes.Length);
                    // A non-empty response body is decoded as UTF-8 and logged together with the
                    // address.
                    if(!string.IsNullOrEmpty(response))
                        logger.LogWithCode(PBXLogCodes.CLRecWebserverMessage, response, Address);
                    
                    client.Dispose();
                }

                // WebClient throws on HTTP error statuses, so reaching here means the server
                // accepted the POST.
                return true;
            }
            catch (Exception ex)
            {
                logger.LogWithCode(PBXLogCodes.CLRecExceptionThrowAt, ex.Message, Address);
                return false;
            }
        }

        public string Address { get; private set; }
        public string Username { get; private set; }
        public string Password { get; private set; }
    }
}
