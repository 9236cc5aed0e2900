/*
 * Carries the message-history grid's filter values on top of the base grid filters. By default,
 * results are ordered descending and search terms are combined with Or.
 */
using EltaTor.Templates.Grid.Data;

using EltaTor.Templates.Grid;

namespace MelleTra.GUI.MessageHistory
{
    public class MessageHistorySearchFilterProperties : GridFilterProperties
    {
        public MessageHistorySearchFilterProperties()
        {
            OrderDirection = OrderDirection.Descending;
            SearchMode = SearchMode.Or;
        }

        public string Folder
        {
            get;
            set;
        }

        public string General
        {
            get;
            set;
        }

        public string MessageType
        {
            get;
            set;
        }

        /// <summary>
        /// This is not nullable, so a status that isn't supplied takes the enum's default value.
        /// ExtensionMessageHistoryController treats All as no filter.
        /// </summary>
        public VeltaBex.Message.DeliveryStatus MessageStatus
        {
            get;
            set;
        }

        public string Source
        {
            get;
            set;
        }

        public string Recipient
        {
            get;
            set;
        }

        public string Sender
        {
            get;
            set;
        }
    }
}
