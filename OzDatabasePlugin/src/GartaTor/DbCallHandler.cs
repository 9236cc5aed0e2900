/*
 * Serves as the shared base for the incoming and outgoing call handlers. Subclasses keep the
 * call's progress in the protected fields (Status, Duration, RecordUrl, CallStart) and write it
 * with their own update query. They pass engine notifications they don't handle themselves to
 * HandleGeneralNotification, which picks the engine's next script through QueryGartator or saves a
 * recording link. DbSync is held for each database access, so this handler's queries and status
 * writes never overlap on the shared DatabaseHandler.
 */
using log4net;
using OzDatabasePlugin.Config;
using VeltaBex.GartaTor;
using VeltaBex.GartaTor.Notifications;
using GarmeNia.Database;
using GarmeNia.Database.Handlers;
using System;
using System.Collections.Generic;

namespace OzDatabasePlugin.GartaTor
{
    /// <summary>
    /// Base for a handler that runs one GartaTor script for one call and writes its status, duration,
    /// recording link and start time back through the database handler.
    /// </summary>
    public abstract class DbCallHandler
    {
        /// <summary>
        /// One lock per handler instance, taken by QueryGartator and by the subclasses' status
        /// writes.
        /// </summary>
        protected readonly object DbSync = new object();
        
        protected readonly IDatabaseHandler DatabaseHandler;
        protected readonly ILog Logger;
        protected string Status;
        protected string RecordUrl;
        protected DateTime CallStart;
        protected GartaTorEngine Engine;
        protected readonly GartatorDatabaseConfig Config;
        protected int Duration;
        protected readonly string Gartator;

        /// <summary>
        /// Parameter names for the DTMF query template, in the same order as the values built for
        /// it in HandleGeneralNotification.
        /// </summary>
        private List<string> sqlGartatorFields = new List<string>()
        {
            "userinput",
            "callerid",
            "dialednumber"
        };

        protected DbCallHandler(IDatabaseHandler databaseHandler, ILog logger, GartatorDatabaseConfig config, string gartator)
        {
            DatabaseHandler = databaseHandler;
            Logger = logger;
            Config = config;
            Gartator = gartator;
        }

        public virtual event EventHandler<EventArgs> Completed;
        public abstract bool Start();
        public abstract void Stop();

        protected void HandleGeneralNotification(NotificationEventArgs e)
        {
            // DTMF input: the notification's target is treated as a query template filled with the
            // digits, caller ID and dialed number, and the first column of its result becomes the
            // next GartaTor.
            if (e.Notification is DtmfNotification)
            {
                DtmfNotification dtmfNotification = (DtmfNotification) e.Notification;
                // Values below follow sqlGartatorFields order: userinput, callerid, dialednumber.
                ParametrizedQueryTemplate dtmfQueryTemplate = new ParametrizedQueryTemplate(e.To, sqlGartatorFields, Config.DataSource);

                ParametrizedQuery query = dtmfQueryTemplate.GenerateParametrizedQuery(new List<object>()
                {
                    dtmfNotification.DtmfDigits,
                    dtmfNotification.CallerId,
                    dtmfNotification.DialedNumber
                });
                e.ResponseGartaTor = QueryGartator(query);
            }

            // A go-to target is run as a query exactly as given, with no parameters, and its first
            // column becomes the next script.
            if (e.Notification is GoToNotification)
            {
                ParametrizedQuery query = new ParametrizedQuery(e.To, null);
                e.ResponseGartaTor = QueryGartator(query);
            }

            if (e.Notification is RecordCompletedNotification)
            {
                // The link is only stored here and reaches the database with the subclass's next
                // status write.
                RecordCompletedNotification recordNotification = (RecordCompletedNotification) e.Notification;
                RecordUrl = recordNotification.RecordURL;
            }
        }

        /// <summary>
        /// Runs the query under DbSync and returns the first column of the first row read as a
        /// string. It returns null when the reader is null, and also when any exception is thrown,
        /// including one from reading; that exception is logged as a warning.
        /// </summary>
        public string QueryGartator(ParametrizedQuery query)
        {
            string result = null;
            lock (DbSync)
            {
                try
                {
                    using (var dbReader = DatabaseHandler.GetQueryReader(query))
                    {
                        if (dbReader != null)
                        {
                            dbReader.Read();
                            result = dbReader.GetString(0);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.WarnFormat("Failed to query GartaTor: {0}", ex.Message);
                }
            }

            return result;
        }
    }
}
