/*
 * Serves the database-extension pages of the GUI. It pages through and removes the connection
 * configs held in the config store, and it reports a connection's state by looking up a task in
 * the task container. It also builds the list of SQL extension categories that can be installed.
 * The constructor fetches both dependencies from the service locator once, and every method then
 * works through those two fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OzDatabasePlugin.Tasks;
using GarmeNia.Database;
using GarmeNia.ServiceLocator;
using EltaTor;
using EltaTor.Templates.CategoryList;
using OzDatabasePlugin.Config;

namespace OzDatabasePlugin.GUI
{
    class SqlCommonGuiService : ISqlCommonGuiService
    {
        /// <summary>
        /// Source of the stored connection configs: paging reads all of them, and removal is done
        /// one id at a time.
        /// </summary>
        private Config.IDatabaseConfigStore dbConfigstore;
        /// <summary>
        /// Looked up by id in IsConnected, and used for nothing else.
        /// </summary>
        private ITaskContainer taskContainer;

        public SqlCommonGuiService()
        {
            dbConfigstore = ServiceLocator.GetService<Config.IDatabaseConfigStore>();
            taskContainer = ServiceLocator.GetService<ITaskContainer>();
        }

        /// <summary>
        /// Get a page of database conenctions
        /// </summary>
        /// <returns>Total count and the requested page of database connections</returns>
        public GUIDatabaseInfoResult GetDatabaseConns(int pageId, int rowPerPage)
        {
            List<DatabaseConfig> all = dbConfigstore.GetAll();
            // Paging is zero-based: pageId 2 with rowPerPage 10 skips 20 entries and returns
            // entries 21 to 30. A page past the end gives an empty list, and a rowPerPage of zero
            // or less also gives an empty list.
            List<DatabaseConfig> result = all.Skip(pageId * rowPerPage).Take(rowPerPage).ToList();
            // The count is for the whole store, not the page, so the caller can work out how many
            // pages there are.
            return new GUIDatabaseInfoResult(all.Count, result);
        }

        /// <summary>
        /// Remove database conenctions
        /// </summary>
        public void RemoveDatabaseConns(string[] selectedIds)
        {
            // A null or empty selection does nothing.
            if (selectedIds == null || selectedIds.Length == 0)
                return;

            foreach (string id in selectedIds)
            {
                // Each id goes to Remove separately, so a repeated id is passed to Remove more
                // than once.
                dbConfigstore.Remove(id);
            }
        }

        /// <summary>
        /// Return whether the database connection is still alive or not
        /// </summary>
        public bool IsConnected(string id)
        {
            ITask task = taskContainer.TaskGet(id);

            // An id with no task counts as disconnected rather than as an error.
            if (task == null)
                return false;

            return task.Connected;
        }

        /// <summary>
        /// Get category list for sql extensions
        /// </summary>
        /// <returns>Persist category list</returns>
        public List<CategoryListItem> GetCategories()
        {
            // Builds a new list on every call, in a fixed order. Each entry has a single "Install"
            // action whose last argument names that extension's details view.
            var categories = new List<CategoryListItem>();

            var callreporterActions = new List<ActionLink>();
            callreporterActions.Add(new ActionLink("Install", "CreateNew", "SqlReporterDetails"));
            string text = "Keep track of your calls by storing the caller ID, the dialed number, the time and duration of the call, " +
                "the call state and every useful information" +
                " related to the call. You may also put call recording information into your call history database table, " +
                "to make it easier to find and manage recorded conversations.";

            // The description text is passed twice, in the third and sixth arguments.
            categories.Add(new CategoryListItem("Call reporter", "SQLReporter", text, callreporterActions, Pictures.DBExtensionIcon, text, 0));

            var messageReporterActions = new List<ActionLink>();
            messageReporterActions.Add(new ActionLink("Install", "CreateNew", "SqlMessageReporterDetails"));
            string messageText = "The message reporter lets you keep track of all SMS and E-mail messages sent or received by Ozeki Phone System XE. " +
                "The SMS reporter stores the sender, receiver, message text, delivery status and every useful information" +
                " related to the message.";

            categories.Add(new CategoryListItem("Message reporter", "SQLMessageReporter", messageText, messageReporterActions, Pictures.DBExtensionIcon, messageText, 0));

            var authActions = new List<ActionLink>();
            authActions.Add(new ActionLink("Install", "CreateNew", "SqlAuthDetails"));
            string textAuth = "Authenticate SIP extensions using a database table. When a VoIP phone, a softphone or a SIP client " +
                "tries to connect to the PBX, this table will be queried to check if the SIP username and SIP password is valid. ";

            categories.Add(new CategoryListItem("Database authenticator", "SQLAuthenticator", textAuth, authActions, Pictures.DBExtensionIcon, textAuth, 3));

            // Logger  
            var loggerActions = new List<ActionLink>();
            loggerActions.Add(new ActionLink("Install", "CreateNew", "SqlLoggerDetails"));
            string loggerText = "Log PBX events into your database to archive all PBX events for a long period and to make it easy to work " +
                "with the information provided by the PBX.";
            categories.Add(new CategoryListItem("Database logger", "SQLLogger", loggerText, loggerActions, Pictures.DBExtensionIcon, loggerText, 4));

            return categories;
        }
    }
}
