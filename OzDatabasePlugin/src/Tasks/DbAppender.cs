/*
 * Writes log4net events into a database table, one parameterized insert per event. The constructor
 * builds an insert template with six parameters and sets per-connection backup and error file
 * paths beside the assembly. Start creates and activates a database handler, and only then
 * attaches the appender to the root logger, so events arrive only while a handler exists. Stop
 * detaches the appender before deactivating the handler.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using log4net.ObjectRenderer;
using log4net.Util;
using GarmeNia.Database;
using GarmeNia.Database.Handlers;
using GarmeNia.ServiceLocator;
using OzDatabasePlugin.Config;

namespace OzDatabasePlugin.Tasks
{
	class DbAppender : AppenderSkeleton, ITask
	{
		private const string logTableName = "ozpbxlog";

		private ILog logger;
		private object sync;
		private object appendSync;
		private string backupFilename;
		private string errorFileName;

		private IDatabaseHandler databaseHandler;
		private IDatabaseHandlerFactory handlerFactory;
		private LoggerDatabaseConfig databaseInfo;
		private ParametrizedQueryTemplate logQuery;

		/// <summary>
		/// Parameter names for the insert template; Append supplies its values in exactly this
		/// order.
		/// </summary>
		private List<String> availableInsertFields = new List<string>() { "time", "thread", "level", "code", "logger", "message" };


		public DbAppender(LoggerDatabaseConfig dbinfo)
		{
			this.ConnectionName = dbinfo.ID;
			this.handlerFactory = ServiceLocator.GetService<IDatabaseHandlerFactory>();
			this.databaseInfo = dbinfo;
			this.sync = new object();
			this.appendSync = new object();
			this.logger = log4net.LogManager.GetLogger("Extension.OzDatabasePlugin.Connection." + this.ConnectionName);

			this.backupFilename = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
				String.Format("LogBackup-{0}.sql", dbinfo.ID));
			this.errorFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
				String.Format("LogError-{0}.sql", dbinfo.ID));

			this.logQuery = new ParametrizedQueryTemplate(dbinfo.LogSQLTemplate, availableInsertFields, dbinfo.DataSource);

		}

		~DbAppender()
		{
			Stop();
		}

		protected override void Append(LoggingEvent loggingEvent)
		{
			// Events from this connection's own logger are skipped, because that logger is also
			// handed to the database handler and writing its messages would feed them back into
			// another insert.
			if (loggingEvent.LoggerName == logger.Logger.Name)
				return;
			
			lock (this.appendSync)
			{
				// A missing or disconnected handler drops the event; nothing is buffered for
				// later.
				if (this.databaseHandler == null)
					return;
				if (!this.databaseHandler.Connected)
					return;

				String message = loggingEvent.MessageObject.ToString();
				// Falls back to an empty code when the thread has no "logCode" property set.
				Object logCode = ThreadContext.Properties["logCode"] ?? String.Empty;

				// The timestamp becomes text with millisecond precision, and the insert is
				// executed at once rather than left pending.
				this.databaseHandler.AddNonQuery(logQuery.GenerateParametrizedQuery(new List<Object>() {
					loggingEvent.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff"),
					loggingEvent.ThreadName,
					loggingEvent.Level.ToString(),
					logCode.ToString(),
					loggingEvent.LoggerName,
					message
				}));

				this.databaseHandler.ExecutePendingNonQueries();
			}
		}

		public bool Connected
		{
			get
			{
				if (this.databaseHandler == null)
					return false;
				return this.databaseHandler.Connected;
			}
		}

		public string ConnectionName
		{
			get;
			private set;
		}

		public void Start()
		{
			lock (this.sync)
			{
				if (this.databaseHandler == null)
				{
					this.databaseHandler = this.handlerFactory.CreateDatabaseHandler(
						new DbConnectionInfo(this.databaseInfo.DataSource, this.databaseInfo.ConnectionString),
						this.logger, this.backupFilename, this.errorFileName);

					this.databaseHandler.Activate();

					Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
					// The appender is attached only after Activate, so Append never sees a handler
					// that was created but not yet activated.
					hierarchy.Root.AddAppender(this);
				}
			}
		}

		public void Stop()
		{
			lock (this.sync)
			{
				if (this.databaseHandler != null)
				{
					Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
					// The appender is removed from the root first, so no new events are routed
					// here while the handler is deactivated and cleared.
					hierarchy.Root.RemoveAppender(this);
					this.databaseHandler.Deactivate();
					this.databaseHandler = null;
				}


			}
		}
	}
}
