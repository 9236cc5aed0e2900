/*
 * Shows PBX logs and feeds them to the log page as JSON. ShowFileLog renders the tail of one file
 * log, and ShowLog renders the log page shell with the system's default level. UpdateLog and
 * GetLog then return filtered entries; when logger names are shown, the JSON adds a map from
 * logger segment to a details URL built by GetConfigUrls. The controller's own PBX GUI service is
 * used for the page actions and URL lookups. UpdateLog and GetLogData open a new one per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using VeltaBex.GUI;
using CyraLia.Models;

using GarmeNia.Util.Log;

using EltaTor;
using VeltaBex.GUI.Extension;
using EltaTor.Templates.Grid;
using VeltaBex.Config.DialPlan;
using GarmeNia;
using GarmeNia.Util;

namespace CyraLia.Controllers
{
    public class LogController : BaseController
    {
        public const string ControllerName = "Log";

        /// <summary>
        /// The pbx gui service.
        /// </summary>
        private IPBXGUIService _pbxguiService;

        public LogController()
            : base()
        {
            _pbxguiService = CreateWCFService<IPBXGUIService>();
        }

        
        public ActionResult ShowFileLog(string loggerName, int rowCount = 500)
        {
            IEnumerable<string> rows = _pbxguiService.GetFileLogEntries(loggerName, rowCount);

            // Replace removes every occurrence, not only a prefix, so "Extension.A" becomes "A"
            // for the header.
            string loggerNameOnly = loggerName.Replace("Extension.", "");
            loggerNameOnly = loggerNameOnly.Replace("OutsideLine.", "");

            var model = new CyraLia.Models.LogModel();
            model.Header = "Logs of " + loggerNameOnly;
            model.LogEntries.AddRange(rows);

            // With no entries, the generic "Logs" header is shown instead of a logger name.
            if (model.LogEntries.Count == 0)
            {
                model.Header = "Logs";
            }

            return View("LogView/FileLog", model);
        }

        /// <summary>
        /// Displays the Log page.
        /// </summary>
        /// <param name="loggerName">The name of the logger</param>
        /// <returns>ActionResult</returns>
        public ActionResult ShowLog(string loggerName = "", bool showLoggerName = true, bool displayRawLog = false)
        {
            // The system's current level becomes the page's default level selection.
            LogLevel logLevel = _pbxguiService.GetSystemLogLevel();

            LogModel model = new LogModel()
            {
                Header = ControllerName,
                LoggerName = loggerName,
                ShowLoggerName = showLoggerName,
                DefaultLogLevel = logLevel.ToString(),
                DisplayRawLog = displayRawLog
            };

            return LogView(model);
        }


        protected ActionResult LogView(LogModel logModel)
        {           
            // Displays the Log/Index page.
            return View("LogView/Index", logModel);
        }


        public ActionResult UpdateLog(int currentPage, string loggerName, string logLevel, string searchMessage, string date, int limit, bool showLoggerName, string orientation, bool aggregateLog)
        {
            IPBXGUIService boxService = this.CreateWCFService<IPBXGUIService>();
            LogEntry[] entries = new LogEntry[0];
            try
            {
                DateTime time;
                // An unparseable or empty date sends null, i.e. no date filter.
                if (DateTime.TryParse(date, out time))
                {
                    entries = boxService.GetLogEntries(loggerName, logLevel, searchMessage, time, limit, currentPage, showLoggerName, orientation, aggregateLog);
                }
                else
                {
                    entries = boxService.GetLogEntries(loggerName, logLevel, searchMessage, null, limit, currentPage, showLoggerName, orientation, aggregateLog);
                }
            }
            catch
            {
                
            }
            
            // The URL map is only built when logger names are shown, since it is keyed by a
            // segment of the logger name.
            if (showLoggerName)
            {
                return new JsonResult() { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { LogEntries = entries, Urls = GetConfigUrls(entries) } };
            }
            else
            {
                return new JsonResult() { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { LogEntries = entries } };
            }            
        }

        /// <summary>
        /// Unlike UpdateLog, this always asks for page 0, and a date that fails to parse is passed
        /// as DateTime.MinValue instead of null.
        /// </summary>
        internal void GetLogData(string loggerName, string logLevel, string searchMessage, string date, int limit, bool showLoggerName, out LogEntry[] entries, string orientation, bool aggregateLog)
        {
            IPBXGUIService boxService = this.CreateWCFService<IPBXGUIService>();
            entries = new LogEntry[0];
            try
            {
                DateTime time;
                DateTime.TryParse(date, out time);
                entries = boxService.GetLogEntries(loggerName, logLevel, searchMessage, time, limit, 0, showLoggerName, orientation, aggregateLog);
            }
            catch
            {

            }
        }

        public ActionResult GetLog(string loggerName, string logLevel, string searchMessage, string date, int limit, bool showLoggerName, string orientation, bool aggregateLog)
        {
            LogEntry[] entries;
            this.GetLogData(loggerName, logLevel, searchMessage, date, limit, showLoggerName, out entries, orientation, aggregateLog);

            if (showLoggerName)
            {
                return new JsonResult() { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { LogEntries = entries, Urls = GetConfigUrls(entries) } };
            }
            else
            {
                return new JsonResult() { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { LogEntries = entries } };
            }
        }
        
        /// <summary>
        /// Only loggers starting with "OutsideLine" or "Extension" and having at least three
        /// dot-separated parts are mapped. For "Extension.A.B" the key is "A", and
        /// GetExtensionInfo("B") supplies the details URL "/Controller/Action". The first entry for
        /// a key wins, and repeated keys skip the service call. Loggers with no extension info get
        /// no URL.
        /// </summary>
        private Dictionary<string, string> GetConfigUrls(LogEntry[] entries)
        {
            var urls = new Dictionary<string, string>();

            foreach (var entry in entries)
            {
                //Outside line or extension logger
                if (entry.Logger.StartsWith("OutsideLine") || entry.Logger.StartsWith("Extension")) 
                {
                    var splitted = entry.Logger.Split('.');

                    //We don't want to call RPC from web when it is not necessary
                    if (splitted.Length >= 3 && !urls.ContainsKey(splitted[1]))
                    {
                        var info = _pbxguiService.GetExtensionInfo(splitted[2]);

                        if (info != null)
                        {
                            urls.Add(splitted[1], string.Format("/{0}/{1}", info.DetailsURL.Controller, info.DetailsURL.Action));
                        }
                    }
                }
            }

            return urls;

        } 
    }
}
