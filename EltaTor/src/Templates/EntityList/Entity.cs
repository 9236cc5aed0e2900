/*
 * Represents one row of an entity list grid: id, name, status, type and links, set once through
 * the constructor and read-only afterwards. Optional text fields default to empty strings and
 * optional links to null, so views can print the strings directly but Calls and User may be null.
 */
using EltaTor;
using EltaTor.Templates.Grid;

namespace EltaTor.Templates.EntityList
{
    public class Entity : IGridControlItem
    {
        /// <summary>
        /// None of the arguments, including the required datasheet link, is checked for null here.
        /// </summary>
        public Entity(string id, 
                   string name, 
                   string status, 
                   string type, 
                   ActionLink datasheet, 
                   string gridIcon = "", 
                   string statusIconURl = "", 
                   string description = "", 
                   string client = "", 
                   ActionLink calls = null,
                   ActionLink user = null)
        {
            ID = id;
            Name = name;
            Status = status;
            Type = type;
            Datasheet = datasheet;

            GridIcon = gridIcon;
            StatusIconURL = statusIconURl;
            Description = description;
            Client = client;
            Calls = calls;
            User = user;
        }

        public int Order { get; private set; }

        public ActionLink User { get; private set; }

        public string ID { get; private set; }

        public string Name { get; private set; }

        public string Status { get; private set; }

        public string StatusIconURL { get; private set; }

        public string Type { get; private set; }

        public string GridIcon { get; private set; }

        public ActionLink Datasheet { get; private set; }

        public string Description { get; private set; }

        public string Client { get; private set; }

        public ActionLink Calls { get; private set; }
    }
}
