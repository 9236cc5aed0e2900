/*
 * Carries the GUI data for one extension: identity, name, type, status text and status type,
 * icons, description, user and call details, and two ActionUrl links. The data contract serializes
 * the private backing fields, not the properties. Most properties can be set only through the
 * constructors. After construction, only Description, UserID, UserFullName and DisplayName can
 * change.
 */
using System;
using VeltaBex.GUI;
using EltaTor;
using GarmeNia.Util;
using System.Runtime.Serialization;
namespace VeltaBex.GUI.Extension
{

	[DataContract]
	public class ExtensionInfo
	{
        /// <summary>
        /// DataMember sits on the fields, so renaming a field changes the serialized member name,
        /// while renaming a property does not.
        /// </summary>
        [DataMember]
		private string id;
        [DataMember]
        private string name;
        [DataMember]
        private string status;
        [DataMember]
        private string displayType;
        [DataMember]
        private string type;
        [DataMember]
        private ActionUrl detailsURL;
        [DataMember]
        private string statusIconURL;
        [DataMember]
        private ExtensionType extensionType;
        [DataMember]
        private string description;

        [DataMember]
        private string userID;
        [DataMember]
        private string userFullName;
        [DataMember]
        private string displayName;

        [DataMember]
        private string gridIconUrl;
        [DataMember]
        private string clientInfo;

        [DataMember]
        private string callInfo;
        [DataMember]
        private ActionUrl callInfoUrl;

        [DataMember]
        ExtensionGUIStatusType statusType;

		/// <summary>
		/// Private, so callers must go through a public constructor.
		/// </summary>
		ExtensionInfo()
		{
		}

		/// <summary>
		/// statusType defaults to NotFound, and the text arguments default to empty strings, but
		/// callInfo and callInfoUrl default to null. UserFullName and DisplayName are not set here
		/// and stay null until assigned.
		/// </summary>
		public ExtensionInfo(ExtensionType extensionType, string id, string name, string type,
			string status, string displayType, ActionUrl detailsURL, string gridIconUrl, ExtensionGUIStatusType statusType = ExtensionGUIStatusType.NotFound,
			string statusIconURL = "", string description = "", string clientInfo = "", string callInfo = null, ActionUrl callInfoUrl = null)
		{
			Id = id;
			Name = name;
			Type = type;
			Status = status;
            StatusType = statusType;
			DisplayType = displayType;
			DetailsURL = detailsURL;
            GridIconUrl = gridIconUrl;
			ExtensionType = extensionType;
			StatusIconURL = statusIconURL;
			Description = description;
			ClientInfo = clientInfo;
			CallInfo = callInfo;
			CallInfoUrl = callInfoUrl;
		}

		/// <summary>
		/// Runs the other constructor first, which leaves UserID null, and then sets UserID.
		/// </summary>
		public ExtensionInfo(string userID, ExtensionType extensionType, string id, string name, string type,
			string status, string displayType, ActionUrl detailsURL, string gridIconUrl, ExtensionGUIStatusType statusType = ExtensionGUIStatusType.NotFound,
			string statusIconURL = "", string description = "", string clientInfo = "", string callInfo = null, ActionUrl callInfoUrl = null) :
				this(extensionType, id, name, type, status, displayType, detailsURL, gridIconUrl, statusType, statusIconURL,
					description, clientInfo, callInfo, callInfoUrl)
		{
			UserID = userID;
		}

		/// <summary>
		/// The private setter means only the constructors assign the ID.
		/// </summary>
		public string Id
        {
            get
            {
                return id;
            }
            private set
            {
                id = value;
            }
        }

		public string Name
		{
            get
            {
                return name;
            }
            private set
            {
                name = value;
            }
        }
		
		public string Status
		{
            get
            {
                return status;
            }
            private set
            {
                status = value;
            }
        }

        public string DisplayType
        {
            get
            {
                return displayType;
            }
            private set
            {
                displayType = value;
            }
        }

		public string Type
		{
		    get
		    {
                return type;
            }
            private set
            {
                type = value;
            }
        }

		public ActionUrl DetailsURL
		{
            get
            {
                return detailsURL;
            }
            private set
            {
                detailsURL = value;
            }
        }

		public string StatusIconURL
		{
            get
            {
                return statusIconURL;
            }
            private set
            {
                statusIconURL = value;
            }
        }

		public ExtensionType ExtensionType
		{
            get
            {
                return extensionType;
            }
            private set
            {
                extensionType = value;
            }
        }

		/// <summary>
		/// Description, UserID, UserFullName and DisplayName have public setters, so they can be
		/// filled in after construction.
		/// </summary>
		public string Description
		{
		    get
		    {
                return description;
            }
            set
            {
                description = value;
            }
        }

		public string UserID
		{
		    get
		    {
                return userID;
            }
            set
            {
                userID = value;
            }
        }

		public string UserFullName
		{
		    get
		    {
                return userFullName;
            }
            set
            {
                userFullName = value;
            }
        }

		public string DisplayName
		{
		    get
		    {
                return displayName;
            }
            set
            {
                displayName = value;
            }
        }

        public string GridIconUrl
        {
            get
            {
                return gridIconUrl;
            }
            private set
            {
                gridIconUrl = value;
            }
        }

		public string ClientInfo
		{
		    get
		    {
                return clientInfo;
            }
            private set
            {
                clientInfo = value;
            }
        }

        /// <summary>
        /// CallInfo and CallInfoUrl stay null unless the constructor receives values, so readers
        /// should expect null.
        /// </summary>
        public string CallInfo
        {
            get
            {
                return callInfo;
            }
            private set
            {
                callInfo = value;
            }
        }

        public ActionUrl CallInfoUrl
        {
            get
            {
                return callInfoUrl;
            }
            private set
            {
                callInfoUrl = value;
            }
        }

        /// <summary>
        /// StatusType holds the enum value and Status holds the text; the constructor assigns each
        /// from its own argument, independently of the other.
        /// </summary>
        public ExtensionGUIStatusType StatusType
        {
            get
            {
                return statusType;
            }
            private set
            {
                statusType = value;
            }
        }

		/// <summary>
		/// Example: Id 201, Name Reception and Type SIP give "201-Reception-SIP". A null value
		/// becomes empty, so a null Name gives "201--SIP".
		/// </summary>
		public override string ToString()
		{
            return string.Format("{0}-{1}-{2}", Id, Name, Type);
		}
	}
}
