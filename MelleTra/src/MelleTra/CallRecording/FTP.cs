/*
 * Uploads local files to an FTP server and checks for or creates remote directories on it, using
 * FtpWebRequest. Instance members wrap the static helpers with the server URL and credentials
 * given to the constructor. An upload first makes sure the target directory exists, and the
 * existence check walks up the URL, creating any missing ancestor directories. Failures are caught
 * and turned into false results, with upload problems written to the log under separate codes.
 */
using log4net;
using GarmeNia;
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace MelleTra.CallRecording
{
    public class FTP : ICredential
    {
        private const string FTP_PREFIX = "ftp://";
        /// <summary>
        /// Used only by uploads, to log the server reply or the error that ended the transfer.
        /// </summary>
        private readonly ILog logger;
        public string FTPServer { get; private set; }
        public string Username { get; private set; }
        public string Password { get; private set; }
        /// <summary>
        /// KeepAlive and UseBinary are fixed to true by the constructor and passed to every upload
        /// made through UploadFile.
        /// </summary>
        public bool KeepAlive { get; private set; }
        public bool UseBinary { get; private set; }
        public bool UsePassive { get; private set; }
        public bool EnableSSL { get; private set; }

        public FTP(string ftp_server, ILog logger)
            : this(ftp_server, null, null, logger)
        {}

        public FTP(string ftp_server, string username, string password, ILog my_logger)
        {
            FTPServer = ftp_server.StartsWith(FTP_PREFIX) ? ftp_server : FTP_PREFIX + ftp_server;
            Username = username;
            Password = password;
            KeepAlive = true;
            UseBinary = true;
            UsePassive = true;
            EnableSSL = false;

            logger = my_logger;
        }

        /// <summary>
        /// use_passive and enable_ssl are passed on to the upload request; the other settings
        /// come from the instance properties fixed in the constructor.
        /// </summary>
        public bool UploadFile(string file_path, string path_to_upload = null, bool use_passive = true, bool enable_ssl = false)
        {
            // path_to_upload names a directory under the server, and it is created if it is
            // missing.
            return UploadToFTPServer(FTPServer, Username, Password, file_path, logger: logger, path_to_upload: path_to_upload, keep_alive: KeepAlive, use_passive: use_passive, use_binary: UseBinary, enable_ssl: enable_ssl);
        }

        public void CreateDirectory(string directory)
        {
            CreateFTPDirectory(FTPServer, directory, Username, Password);
        }

        public bool IsExistsDirectory(string directory)
        {
            WebExceptionStatus status;
            // The status from the check is dropped here, so callers cannot tell a missing
            // directory from a connection failure.
            return IsExistsFTPDirectory(FTPServer, directory, Username, Password, out status);
        }
        
        public static bool IsFTPRoot(string ftp_directory)
        {
            if (!ftp_directory.StartsWith(FTP_PREFIX))
                return false;
            if (ftp_directory[ftp_directory.Length - 1] != '/')
                return false;

            var count = ftp_directory.Count(ch => ch == '/');
            return count == 3;
        }

        public static string GetFTPParentDirectory(string ftp_directory)
        {
            var index = ftp_directory.LastOrPenultimateIndexOf('/');
            // The character at index is kept, so the result ends with the slash found.
            var parent_directory = ftp_directory.Substring(0, index + 1);
            return parent_directory;
        }

        public static bool IsExistsFTPDirectory(string ftp_directory,
                                         string username,
                                         string password,
                                         out WebExceptionStatus status)
        {
            status = WebExceptionStatus.UnknownError;
            if (string.IsNullOrWhiteSpace(ftp_directory))
                return false;

            try
            {
                // Checking the parent first makes the method recurse up to the root, creating each
                // missing ancestor on the way down. A call on a deep path can therefore create
                // directories as a side effect, even if the final listing fails.
                if (!IsFTPRoot(ftp_directory))
                {
                    var parent_directory = GetFTPParentDirectory(ftp_directory);
                    if (!IsExistsFTPDirectory(parent_directory, username, password, out status))
                    {
                        // A connection failure stops the walk at once, so no further create or
                        // list requests are sent to a server that cannot be reached.
                        if (status == WebExceptionStatus.ConnectFailure)//no connection to server
                            return false;

                        CreateFTPDirectory(parent_directory, username, password);
                    }
                }

                //http://stackoverflow.com/questions/113234/checking-for-the-existence-of-an-ftp-directory
                var request = (FtpWebRequest)WebRequest.Create(ftp_directory);
                request.Credentials = new NetworkCredential(username, password);
                // Listing the directory is used as the existence test: a successful response means
                // it exists, and any exception is read as not existing.
                request.Method = WebRequestMethods.Ftp.ListDirectory;

                using (var response = (FtpWebResponse)request.GetResponse())
                {
                    status = (WebExceptionStatus)response.StatusCode;
                    response.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                var web_ex = ex as WebException;
                // Exceptions other than WebException leave the status as UnknownError, which
                // callers treat as "missing but reachable".
                status = web_ex != null ? web_ex.Status : WebExceptionStatus.UnknownError;
                return false;
            }
        }

        public static bool IsExistsFTPDirectory(string ftp_server,
                                                string directory,
                                                string username,
                                                string password,
                                                out WebExceptionStatus status)
        {
            return IsExistsFTPDirectory(string.Format("{0}/{1}/", ftp_server, directory), username, password, out status);
        }

        public static bool CreateFTPDirectory(string ftp_server, string directory, string username, string password)
        {
            return CreateFTPDirectory(string.Format("{0}/{1}", ftp_server, directory), username, password);
        }

        public static bool CreateFTPDirectory(string ftp_directory, string username, string password)
        {
            try
            {
                var request = (FtpWebRequest)WebRequest.Create(ftp_directory);
                request.Credentials = new NetworkCredential(username, password);
                request.Method = WebRequestMethods.Ftp.MakeDirectory;
                using (var response = (FtpWebResponse)request.GetResponse())
                {
                    response.Close();
                }
                return true;
            }
            catch
            {
                // Every error is swallowed, including the server refusing because the directory
                // already exists. The callers in this class ignore the result.
                return false;
            }
        }

        public static bool UploadToFTPServer(string ftp_server,
                                      string username,
                                      string password,
                                      string file_path,
                                      ILog logger,
                                      string path_to_upload = null,
                                      bool keep_alive = true,
                                      bool use_binary = true,
                                      bool use_passive = true,
                                      bool enable_ssl = false)
        {
            if (string.IsNullOrWhiteSpace(file_path))
                return false;

            // An empty path makes the upload target the server's top directory.
            if (path_to_upload == null)
                path_to_upload = string.Empty;

            try
            {
                WebExceptionStatus status;
                // The remote directory is ensured before the local file is checked, so a missing
                // local file can still leave a newly created directory behind.
                if (!IsExistsFTPDirectory(ftp_server, path_to_upload, username, password, out status))
                {
                    if (status == WebExceptionStatus.ConnectFailure)//no connection to server
                        return false;

                    CreateFTPDirectory(ftp_server, path_to_upload, username, password);
                }

                if (!File.Exists(file_path))
                    return false;

                var file_info = new FileInfo(file_path);
                using (var is_stream = file_info.OpenRead())
                {
                    is_stream.Position = 0;
                    var ftp_file_path = string.Format("{0}/{1}/{2}", ftp_server, path_to_upload, Path.GetFileName(file_path));
                    var request = (FtpWebRequest)WebRequest.Create(ftp_file_path);
                    request.Credentials = new NetworkCredential(username, password);
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.KeepAlive = keep_alive;
                    request.UseBinary = use_binary;
                    request.UsePassive = use_passive;
                    request.EnableSsl = enable_ssl;
                    // Declaring the length up front tells the request how many bytes the loop
                    // below will send.
                    request.ContentLength = is_stream.Length;
                    const int BUFFER_SIZE = 1048576;
                    var buffer = new byte[BUFFER_SIZE];

                    try
                    {
                        //write Request
                        using (var request_stream = request.GetRequestStream())
                        {
                            int bytes_read;
                            // The loop copies the file in chunks of 1 MiB. It ends after a read
                            // returns 0, so one zero-length write is made after the data.
                            do
                            {
                                bytes_read = is_stream.Read(buffer, 0, BUFFER_SIZE);
                                request_stream.Write(buffer, 0, bytes_read);

                            } while (bytes_read != 0);

                            request_stream.Flush();
                            request_stream.Close();
                        }

                        //read Response
                        using (var response = (FtpWebResponse)request.GetResponse())
                        {
                            // Newlines are removed from the server's status text so the log entry
                            // stays on one line.
                            logger.LogWithCode(VeltaBex.Log.PBXLogCodes.FTP_SEND_MESSAGE, response.StatusCode, response.StatusDescription.Replace(Environment.NewLine, string.Empty));
                            response.Close();
                        }

                        return true;
                    }
                    catch (Exception ex)
                    {
                        // This catch covers failures while sending the file or reading the reply.
                        logger.LogWithCode(VeltaBex.Log.PBXLogCodes.UPLOAD_FTP_ERROR, ex.Message);
                        return false;
                    }
                    finally
                    {
                        is_stream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch covers failures before the transfer starts, such as opening the local
                // file, and logs them under a different code from transfer errors.
                logger.LogWithCode(VeltaBex.Log.PBXLogCodes.UPLOAD_FTP_WRONG_DATA, ex.Message);
                return false;
            }
        }
    }
}
