/*
 * Uploads a generated archive on a background task and keeps each id's outcome in a concurrent
 * dictionary until it is read or expires.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading.Tasks;

namespace IxvaVia
{
    public class ErrorReportSender
    {
        static ConcurrentDictionary<string, ErrorReport> results = new ConcurrentDictionary<string, ErrorReport>();

        public static string PostUrl
        {
            get
            {
                // The "ErrorReportUploadUrl" app setting takes precedence; the built-in address is
                // used only when that setting is absent.
                return System.Configuration.ConfigurationManager.AppSettings["ErrorReportUploadUrl"] ?? "http://support.example/index.php?owpn=622&type=error";
            }
        }

        public static void UploadGeneratedFile(string id)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Registering the entry first lets a poll tell "still uploading" (null Result)
                    // apart from "unknown id" (no entry); failures, including an invalid id, are
                    // stored as the result text.
                    CreateErrorReport(id);

                    ExtendedWebClient webClient = new ExtendedWebClient();
                    webClient.Headers.Add("Content-Type", "binary/octet-stream");
                    var filePath = ErrorReportHelper.GetFilePathById(id);

                    // The server's response body is decoded as UTF-8 and stored as the result
                    // shown to the user.
                    var result = webClient.UploadFile(PostUrl, "POST", filePath);

                    SetErrorReportResult(id, Encoding.UTF8.GetString(result));
                }
                catch (Exception e)
                {
                    SetErrorReportResult(id, "An error occured while uploading: " + e.Message);
                }
            });
        }

        /// <summary>
        /// A non-null result is handed out once: reading it removes the entry, so the next poll for
        /// the same id returns null.
        /// </summary>
        public static string GetErrorReportResult(string id)
        {
            ErrorReport item;

            if (results.TryGetValue(id, out item))
            {
                string result = item.Result;

                if (result != null)
                {
                    DeleteErrorReport(id);
                }
                return result;
            }

            return null;
        }

        private static void CreateErrorReport(string id)
        {
            // TryAdd keeps an existing entry for the id, together with its original creation time
            // and any result already stored there.
            results.TryAdd(id, new ErrorReport());
        }

        private static void SetErrorReportResult(string id, string result)
        {
            ErrorReport item;

            if (results.TryGetValue(id, out item))
            {
                item.Result = result;
            }

        }

        /// <summary>
        /// Entries older than one hour are removed; the generator's cleanup timer calls this, and
        /// ConcurrentDictionary allows removal while it is being enumerated.
        /// </summary>
        internal static void DeleteOldErrorReports()
        {
            var now = DateTime.Now;
            foreach (var item in results)
            {
                if (item.Value.CreationTime.AddHours(1) < now)
                {
                    DeleteErrorReport(item.Key);
                }
            }
        }

        private static void DeleteErrorReport(string id)
        {
            ErrorReport item;
            results.TryRemove(id, out item);
        }
    }
}
