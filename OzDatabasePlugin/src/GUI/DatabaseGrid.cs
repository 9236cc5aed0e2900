/*
 * Holds the data the database grid works with: a row object whose ID, status, task, database type
 * and datasheet link can be set only by its constructor, and a serializable result that pairs a
 * row count with a list of database configurations.
 */
using System.Collections.Generic;

using EltaTor.Templates.Grid;
using EltaTor;

using OzDatabasePlugin.Config;
using System.Runtime.Serialization;

namespace OzDatabasePlugin.GUI
{
    public class DatabaseGridEntity : IGridControlItem
    {    
        public string ID 
		{
		    get;
			private set; 
		}
		
        public string Status
		{
		    get;
			private set; 
		}
		
        public ActionLink Datasheet
		{
		    get;
			private set; 
		}
		
        public string Task
		{
		    get;
			private set; 
		}
		
        public string Database
		{
		    get;
			private set; 
		}

        public DatabaseGridEntity(string id, DatabaseTask task, string databaseType, string status, ActionLink datasheet)
        {
            // The task is stored as its ToString text, so the grid row keeps only the display
            // string and not the task value itself.
            this.Task = task.ToString();
            this.Database = databaseType;
            this.ID = id;
            this.Status = status;
            this.Datasheet = datasheet;
        }
    }

    [DataContract]
    public class GUIDatabaseInfoResult
    {
        [DataMember]
        public int RowCount;

        [DataMember]
        public List<DatabaseConfig> DbInfos;

        /// <summary>
        /// The empty constructor leaves RowCount at zero and DbInfos null until a serializer or
        /// caller fills them.
        /// </summary>
        public GUIDatabaseInfoResult()
        {
        }

        public GUIDatabaseInfoResult(int rowCount, List<DatabaseConfig> dbInfos)
        {
            this.RowCount = rowCount;
            this.DbInfos = dbInfos;
        }

    }

}
