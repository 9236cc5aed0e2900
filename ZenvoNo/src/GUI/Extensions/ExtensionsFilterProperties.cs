/*
 * Holds the search criteria for the extensions grid. The text fields start as null, type and
 * status start as "All", and matching uses the start-of-text search mode.
 */
using EltaTor.Templates.Grid;
using EltaTor.Templates.Grid.Data;

namespace ZenvoNo.GUI.Extensions
{
    public class ExtensionsFilterProperties : GridFilterProperties
    {
        public string General { get; set; }
        public string ExtId { get; set; }
        public string ExtType { get; set; }
        public string ExtStatus { get; set; }
        public string ExtStatusInfo { get; set; }
        public string Identification { get; set; }

        /// <summary>
        /// Creates a new instance of  ExtensionsFilterProperties.
        /// </summary>
        public ExtensionsFilterProperties()
        {
            ExtStatus = "All";
            ExtType = "All";
            SearchMode = SearchMode.Start;
        }

        /// <summary>
        /// Overrides the function and assigns default values to the 
        /// property members.
        /// </summary>
        public override void ResetInheritedProperties()
        {
            // This resets to the same values the constructor gives, because unset strings are
            // already null there. A reset filter therefore equals a new one, so keep both in step
            // when adding a property.
            General = null;
            ExtId = null;
            ExtType = "All";
            ExtStatus = "All";
            ExtStatusInfo = null;
            Identification = null;
            SearchMode = SearchMode.Start;
        }
    }
}
