/*
 * Answers SIP registration lookups from a database. For a username it runs a parameterized query
 * and turns the first row into extension credentials, and it can list every configured username
 * with a fixed query. Start registers the object with the registration-auth manager and opens a
 * database handler, and Stop undoes both. Lookups and lifecycle calls take the same lock, so no
 * query runs while the handler is being replaced.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using log4net;
using OzDatabasePlugin.Config;
using VeltaBex;
using VeltaBex.Config.SIP;
using GarmeNia;
using GarmeNia.Database;
using GarmeNia.Database.Handlers;
using GarmeNia.ServiceLocator;
using OzDatabasePlugin.Log;

namespace OzDatabasePlugin.Tasks
{
	class DbAuthenticator : IRegAuthProvider, ITask
	{
		private ILog logger;
		private IDatabaseHandler databaseHandler;
		private IDatabaseHandlerFactory databaseHandlerFactory;
		private object sync;
		private string backupFilename;
		private string errorFileName;
		private ParametrizedQueryTemplate sqlAuthTemplate;
		private string sqlUsersQuery;
		private AuthDatabaseConfig databaseInfo;
		private ISIPRegAuthManager sipRegAuthManager;

		public DbAuthenticator(AuthDatabaseConfig dbinfo)
		{
			this.databaseHandlerFactory = ServiceLocator.GetService<IDatabaseHandlerFactory>();
			this.sipRegAuthManager = ServiceLocator.GetService<ISIPRegAuthManager>();
			this.databaseInfo = dbinfo;
			this.ConnectionName = dbinfo.ID;
			this.logger = log4net.LogManager.GetLogger("Extension.OzDatabasePlugin.Connection." + this.ConnectionName);
			
			this.sync = new object();

			this.backupFilename = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
				String.Format("AuthBackup-{0}.sql", dbinfo.ID));
			this.errorFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
				String.Format("AuthError-{0}.sql", dbinfo.ID));


			// The auth query takes one parameter, the username; its first two result columns are
			// read as strings for the extension info.
			this.sqlAuthTemplate = new ParametrizedQueryTemplate(dbinfo.AuthSQLTemplate, new List<String>() { "username" }, dbinfo.DataSource);

			this.sqlUsersQuery = dbinfo.UsersSQLTemplate;
		}

		public ISIPExtensionInfo GetSIPExtensionInfo(string username)
		{
			lock (this.sync)
			{
				SIPExtensionInfo info = null;
				try
				{
					// Before Start the handler field is null, so this call throws inside the try;
					// the lookup then logs a warning and returns null.
					using (DbDataReader reader = this.databaseHandler.GetQueryReader(
						this.sqlAuthTemplate.GenerateParametrizedQuery(new List<Object>() { username })))
					{
					
						// A null reader is treated as no match.
						if (reader == null)
							return null;
						while (reader.Read())
						{
							// Only the first row is used, and each further row only logs a
							// duplicate warning; three matching rows give one info object and two
							// warnings.
							if (info == null)
							{
								info = new SIPExtensionInfo(username, reader.GetString(0), reader.GetString(1));
								logger.LogWithCode(LogCodes.DebugFoundExtension, username);
							}
							else
							{
								logger.LogWithCode(LogCodes.WarnMultipleAuthFound, username);
							}
	
						
						}
					}
				}
				catch (Exception ex)
				{
					// Any query or column error is logged, and whatever info was built before the
					// error is still returned.
					logger.LogWithCode(LogCodes.WarnCannotRegisterExFromDb, ex.Message);
				}
				return info;
			}
		}

		public bool IsExtensionConfigured(string username)
		{
			lock (this.sync)
			{
				// The lock inside GetSIPExtensionInfo is re-entered by the same thread, so this
				// nesting does not block.
				return GetSIPExtensionInfo(username) != null;
			}
		}

		public List<String> GetConfiguredExtensions()
		{
			lock (this.sync)
			{
				List<String> extensions = new List<string>();

				try
				{
					// The users query runs as written, without parameters, and only column 0 of
					// each row is read.
					using (DbDataReader reader = this.databaseHandler.GetQueryReader(sqlUsersQuery))
					{
						if (reader == null)
							return extensions;
						while (reader.Read())
						{
							extensions.Add(reader.GetString(0));
						}
					}
				}
				catch (Exception ex)
				{
					// On failure the names collected before the error are still returned.
					logger.LogWithCode(LogCodes.WarnCannotQueryUser, ex.Message);
				}

				return extensions;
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
					// The provider is registered before the handler is created and activated.
					this.sipRegAuthManager.AddRegAuthProvider(this);
					
					this.databaseHandler = this.databaseHandlerFactory.CreateDatabaseHandler(
						new DbConnectionInfo(this.databaseInfo.DataSource, this.databaseInfo.ConnectionString), 
						this.logger, this.backupFilename, this.errorFileName);
				
					this.databaseHandler.Activate();

				}
			}
		}

		public void Stop()
		{
			lock (this.sync)
			{
				// The handler is deactivated and cleared, so a later Start registers
				// the provider again and creates a fresh handler.
				if (this.databaseHandler != null)
				{
					this.sipRegAuthManager.RemoveRegAuthProvider(this);
					this.databaseHandler.Deactivate();
					this.databaseHandler = null;
				}


			}
		}
		public void RegAuthenticationAccepted(Ozeki.VoIP.PBX.Extensions.ISIPExtension extension, ISIPExtensionInfo extCfg) {}
	}
}
