/*
 * Exposes one kind of extension to the GUI through a generic base class. It describes the kind's
 * category entry, lists its configured entries with their status, and adds, modifies and removes
 * their settings. Services come from the service locator once, in the constructor, and are kept
 * for the object's life. The typed config store holds each entry's settings, and the extension
 * container shows whether an entry is currently live. Add, Remove and RemoveWithRule log through a
 * per-entry logger name that subclasses supply. Removal also drops the stored collection with that
 * name and notifies the provider manager.
 */
using System;
using System.Collections.Generic;

using log4net;
using VeltaBex.Log;
using EltaTor;
using GarmeNia;
using GarmeNia.DAO;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using EltaTor.Templates.CategoryList;
using System.ComponentModel.Composition;
using VeltaBex.GUI.Abstract;
using EltaTor.Templates.Notifications;
using VeltaBex.Config;
using VeltaBex.Config.DialPlan;
using System.Linq;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.PBX.Services;
using VeltaBex.Helpers;
using System.Text;
using VeltaBex.GUI.Notifications;
using VeltaBex.Config.Notifications;
using System.Runtime.Serialization;


namespace VeltaBex.GUI.Extension
{
    /// <summary>
    /// InheritedExport makes every derived class exported under both contracts, so subclasses need
    /// no export attributes of their own. TCollectionItem must have a parameterless constructor
    /// because GetSkeleton creates blank items with new().
    /// </summary>
    [InheritedExport(typeof(IExtensionCategoryFactory))]
    [InheritedExport(typeof(IExtensionProvider))]
    public abstract class AbstractExtensionProvider<TConfigStore, TSettings, TCollectionItem>
        : IExtensionCategoryFactory, IExtensionGUIService<TCollectionItem>, IEntityConfigDetailsGUIService<TCollectionItem>, IEntityConfigGUIService<TCollectionItem>, IExtensionProvider
        where TConfigStore : class, ICollectionConfigStore<TSettings, TCollectionItem>
        where TSettings : EventArgs
        where TCollectionItem : EventArgs, IBaseExtensionConfig, new()

    {
        public const string PbxServicesCategory = "PBX Services";
        public const string StandardExtensiontCategory = "Standard Extensions";

        /// <summary>
        /// Its collections are keyed by GetLoggerName, and DropExtensionDatabase removes one of
        /// them when an entry is removed.
        /// </summary>
        private ExtensionContainerDao<MongoDBEntity> extensionContainerDao;
        /// <summary>
        /// IDs held here cannot be added. Add rejects them before the store is touched.
        /// </summary>
        protected IReservationContainer reservationContainer;
        /// <summary>
        /// Supplies the first free number for Extension-type skeletons in GetSkeleton.
        /// </summary>
        private INumberingService numberingService;
        /// <summary>
        /// Source of the active sessions summarised by GetCallInfo.
        /// </summary>
        private ICallManager callManager;

        /// <summary>
        /// The typed settings store for this provider's entries. Reads, adds, modifies and removes
        /// of settings in this class go through it.
        /// </summary>
        protected TConfigStore configStore { get; private set; }
        /// <summary>
        /// Holds the entries that are live right now. GetExtensionStatus treats presence here as
        /// connected.
        /// </summary>
        protected IExtensionContainer extensionContainer { get; private set; }
        protected IDialplanConfigStore DialplanConfigStore { get; private set; }
        protected INotificationEntryFactory NotificationEntryFactory { get; private set; }
        protected IGuiNotificationConfigStore GuiNotificationConfigStore { get; private set; }

        /// <summary>
        /// Every dependency is resolved here, once, so these services must already be registered
        /// before a subclass is created. IExtensionProviderManager and IExtensionCategoryContainer
        /// are instead looked up on each call that needs them.
        /// </summary>
        protected AbstractExtensionProvider()
        {
            extensionContainerDao = new ExtensionContainerDao<MongoDBEntity>();
            configStore = ServiceLocator.GetService<TConfigStore>();
            reservationContainer = ServiceLocator.GetService<IReservationContainer>();
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            numberingService = ServiceLocator.GetService<INumberingService>();
            callManager = ServiceLocator.GetService<ICallManager>();
            DialplanConfigStore = ServiceLocator.GetService<IDialplanConfigStore>();
            NotificationEntryFactory = ServiceLocator.GetService<INotificationEntryFactory>();
            GuiNotificationConfigStore = ServiceLocator.GetService<IGuiNotificationConfigStore>();
        }

        public abstract ExtensionType ExtensionType { get; }

        /// <summary>
        /// Category display name
        /// </summary>
        public abstract string DisplayName { get; }

        /// <summary>
        /// Small description about the category
        /// </summary>
        public abstract string ShortDescription { get; }

        /// <summary>
        /// LongDescription to the GUI
        /// </summary>
        public abstract string LongDescription { get; }

        public abstract string ConfigGuideURL { get; }
        
        /// <summary>
        /// Small image for the category
        /// <example>/Content/_images/CategoryList/OutsideLines.png</example>
        /// </summary>
        public abstract string CategoryIcon { get; }

        public abstract string EnabledIcon { get; }

        public abstract string DisabledIcon { get; }

        public abstract string DisconnectedIcon { get; }

        protected abstract string DetailsControllerName { get; }

        #region For IExtensionCategoryFactory
        public abstract string CategoryName { get; }

        public virtual bool IsUserExtension { get { return false; } }
      
        /// <summary>
        /// Prefix for the numbered IDs that GetSkeleton tries for non-Extension types. It defaults
        /// to TypeName.
        /// </summary>
        public virtual string DefaultIdPrefix { get { return TypeName; } }

        /// <summary>
        /// Null means no user install link, which makes CreateUserCategoryDescription return null.
        /// </summary>
        protected virtual string UserDetailsControllerName { get { return null; } }

        public virtual int CategoryOrder { get { return 0; } }

        public virtual int CategoryItemOrder { get { return 0; } }

        public abstract string TypeName { get; }

        /// <summary>
        /// By default a single Install link to the CreateNew action of the details controller.
        /// </summary>
        protected virtual List<ActionLink> CreateCategoryUrls() {
            return new List<ActionLink> {
                         new ActionLink("Install", "CreateNew", DetailsControllerName, null)
                     };
        }

        protected virtual List<ActionLink> CreateUserCategoryUrls()
        {
            // The user install link targets CreateNewUserInstall on the user details controller.
            // It exists only when a subclass names that controller.
            return UserDetailsControllerName == null ? null : new List<ActionLink> {
                                                                                       new ActionLink("Install", "CreateNewUserInstall", UserDetailsControllerName, null)
                                                                                   };
        }

        protected virtual CategoryListItem CreateCategoryListItem(List<ActionLink> links)
        {
            // Both the admin and the user descriptions share this item, so they differ only in
            // their links.
            return new CategoryListItem(DisplayName, TypeName, LongDescription, links, CategoryIcon, ShortDescription, CategoryItemOrder);
        }

        /// <summary>
        /// Builds the admin category entry from CreateCategoryUrls, placed by CategoryOrder.
        /// </summary>
        public virtual CategoryDescription CreateExtensionCategoryDescription() {
            var links = CreateCategoryUrls();
            return new CategoryDescription(ExtensionType, CategoryName, CreateCategoryListItem(links), CategoryOrder);
        }

        /// <summary>
        /// Returns null when the provider offers no user install, so callers must handle a missing
        /// user category.
        /// </summary>
        public virtual CategoryDescription CreateUserCategoryDescription() {
            var links = CreateUserCategoryUrls();
            return links == null ? null : new CategoryDescription(ExtensionType, CategoryName, CreateCategoryListItem(links), CategoryOrder);
        }

        /// <summary>
        /// These texts become DetailedStatus in GetExtensionStatus. Subclasses may override them.
        /// </summary>
        protected virtual string StatusDisconnected { get { return "Disconnected"; } }
        protected virtual string StatusEnabled { get { return "Registered, ready for calls"; } }
        protected virtual string StatusNotFound { get { return "Not found"; } }
        protected virtual string StatusDisabled { get { return "Disabled"; } }

        /// <summary>
        /// By default only incoming and outgoing call notifications are supported; message
        /// notifications need an override. A new list is built on each read.
        /// </summary>
        protected virtual List<NotificationTypes> SupportedNotificationTypes { get { return new List<NotificationTypes> { NotificationTypes.IncomingCallNotification, NotificationTypes.OutgoingCallNotification }; } }

        /// <summary>
        /// Entries are added in a fixed order: outgoing call, incoming call, incoming message,
        /// outgoing message. A type is added only when it is supported and the factory returns a
        /// non-null entry. With the default supported types the list holds at most two entries.
        /// </summary>
        protected List<NotificationEntry> GetOutsideLineNotifications(string id) {
            var notifications = new List<NotificationEntry>();
            if (SupportedNotificationTypes.Contains(NotificationTypes.OutgoingCallNotification))
            {
                var entry = NotificationEntryFactory.CreateOutboundCallEntry(id);
                if (entry != null)
                {
                    notifications.Add(entry);
                }
            }
            if (SupportedNotificationTypes.Contains(NotificationTypes.IncomingCallNotification))
            {
                var inboundEntry = NotificationEntryFactory.CreateInboundCallEntry(id);
                if (inboundEntry != null)
                {
                    notifications.Add(inboundEntry);
                }
            }
            if (SupportedNotificationTypes.Contains(NotificationTypes.IncomingMessageNotification))
            {
                var inboundEntry = NotificationEntryFactory.CreateInboundMessageEntry(id);
                if (inboundEntry != null)
                {
                    notifications.Add(inboundEntry);
                }
            }
            if (SupportedNotificationTypes.Contains(NotificationTypes.OutgoingMessageNotification))
            {
                var inboundEntry = NotificationEntryFactory.CreateOutboundMessageEntry(id);
                if (inboundEntry != null)
                {
                    notifications.Add(inboundEntry);
                }
            }
            return notifications;
        }

       
        #endregion

        #region IExtensionGUIService Members

        /// <summary>
        /// Works in passes over ids. First, for each ID still in the store, it drops the stored
        /// collection and logs. Next it removes all listed IDs from the store in one call. When
        /// asked, it then removes dial rules that name each ID. Last, it removes any live extension
        /// from the container. IDs missing from the store are skipped only in the first pass, so
        /// their dial rules and live extensions are still removed.
        /// </summary>
        public virtual void DeleteExtensions(String[] ids, bool isRemoveRules)
        {
            foreach (var id in ids)
            {
                if (configStore.Get(id) == null)
                {
                    continue;
                }
                DropExtensionDatabase(id);

                // The log code records whether dial rules were removed as well.
                var logger = LogManager.GetLogger(GetLoggerName(id));
                logger.LogWithCode(!isRemoveRules ? PBXLogCodes.InfoExtensionRemoved : PBXLogCodes.InfoExtensionRemovedWithRules, id, DisplayName);
            }
            // One bulk removal that matches every stored item whose ID appears in ids.
            configStore.RemoveWhere(item => ids.Contains(item.ID));
            
            if (isRemoveRules)
            {
                foreach (var id in ids)
                {
                    DialplanConfigStore.RemoveAtSpecificSourceorOrDestination(id);
                }
            }

            foreach (var id in ids)
            {
                // Only IDs that currently have a live extension are passed to TryRemoveExtension.
                var extension = extensionContainer.GetExtension(id);
                if (extension != null)
                {
                    extensionContainer.TryRemoveExtension(extension);
                }
            }
            
            
        }

        /// <summary>
        /// Builds one info per stored config through GetExtensionInfo, in GetAllConfig order, and
        /// drops any null result.
        /// </summary>
        public List<ExtensionInfo> GetExtensionInfos()
        {
            var infos = new List<ExtensionInfo>();
            foreach (var extensionInfo in GetAllConfig().Select(item => GetExtensionInfo(item.ID)))
            {
                if (extensionInfo != null)
                {
                    infos.Add(extensionInfo);
                }
            }

            return infos;
        }

        public ActionUrl GetExtensionDetailsUrl(string id)
        {
            // The title is DisplayName, a colon and the ID; display name Line and ID 100 give
            // "Line: 100".
            return new ActionUrl(string.Format(DisplayName + ": {0}", id), "DetailsIndex", DetailsControllerName);
        }

        /// <summary>
        /// Missing config gives NotFound. An enabled config that is live in the container gives
        /// Enabled, and one that is not live gives Disconnected. A disabled config gives Disabled
        /// whether or not it is live.
        /// </summary>
        public virtual ExtensionGUIStatus GetExtensionStatus(string id)
        {
            var config = configStore.Get(id);
            if (config == null)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.NotFound, StatusNotFound);
            }

            bool isConnected = extensionContainer.GetExtension(id) != null;          

            if (config.Enabled && isConnected)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, StatusEnabled);
            }
            if (config.Enabled && !isConnected)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Disconnected, StatusDisconnected);
            }

            return new ExtensionGUIStatus(ExtensionGUIStatusType.Disabled, StatusDisabled);
        }

        public virtual List<object> GetAllExtensionConfig()
        {
            // Boxes every stored item so callers that only know object can list them.
            return configStore.GetAll().Cast<object>().ToList();
        }

        #region for IEntityConfigDetailsGUIService and IUserEntityConfigDetailsGUIService
        /// <summary>
        /// Untyped entry points for GUI code that learns the item type from GetConfigType. The
        /// casts below throw InvalidCastException for a non-null object of another type.
        /// </summary>
        public object GetConfig(string id)
        {
            return Get(id);
        }


        public Type GetConfigType()
        {
            return typeof(TCollectionItem);
        }

        /// <summary>
        /// ModifyConfig, AddConfig and RemoveConfig call the store directly. They skip the
        /// reservation check, logging and removal steps that Modify, Add and Remove perform.
        /// </summary>
        public bool ModifyConfig(Object configObj)
        {            
            return configStore.Modify((TCollectionItem)configObj);
        }

        public bool AddConfig(object configObj)
        {
            return configStore.Add((TCollectionItem)configObj);
        }

        public bool RemoveConfig(string id)
        {
            return configStore.Remove(id);
        }

        #endregion
        #endregion
        
        #region Entity

        /// <summary>
        /// Builds a new, enabled item with a proposed ID but does not store it. The ID starts as
        /// the first eight characters of a new GUID and is replaced as below.
        /// </summary>
        public virtual TCollectionItem GetSkeleton()
        {
            List<TCollectionItem> com = GetAllConfig();

            var id = Guid.NewGuid().ToString().Substring(0, 8);

            // Extension-type entries take their number from the numbering service. User extensions
            // allocate from the bottom of the range and others from the top.
            if (this.ExtensionType == ExtensionType.Extension)
            {
                if (IsUserExtension)
                {
                    id = numberingService.GetFirstAvailableID(NumberAllocateDirection.Bottom);
                }
                else
                {
                    id = numberingService.GetFirstAvailableID(NumberAllocateDirection.Top);
                }
            }
            else
            {
                // Tries prefix1, prefix2 and so on, up to prefix9999, and takes the first name no
                // stored item uses; with prefix line and stored line1 and line2, the result is
                // line3. If every name is taken, the GUID-based ID stays.
                for (int i = 1; i != 10000; i++)
                {
                    string testingName = String.Format("{0}{1}", DefaultIdPrefix, i);

                    if (com.All(p => p.ID != testingName))
                    {
                        id = testingName;
                        break;
                    }
                }
            }

            var cItem = new TCollectionItem();
            cItem.ID = id;
            cItem.Enabled = true;
            return cItem;
        }

        /// <summary>
        /// Logging and OnExtensionRemoved, which drops the stored collection and notifies the
        /// provider manager, run only when the store reports a removal. An unknown ID triggers
        /// neither.
        /// </summary>
        public virtual bool Remove(String id)
        {
            bool res = configStore.Remove(id);

            if (res)
            {
                var logger = LogManager.GetLogger(GetLoggerName(id));
                logger.LogWithCode(PBXLogCodes.InfoExtensionRemoved, id, DisplayName);
                OnExtensionRemoved(id);
            }

            return res;
        }

        /// <summary>
        /// Returns true if at least one ID was removed. It neither logs nor calls
        /// OnExtensionRemoved.
        /// </summary>
        public virtual bool RemoveMultiple(String[] ids)
        {
            bool res = false;

            foreach (var id in ids)
            {
                // The non-short-circuit | runs Remove for every ID even after one has succeeded.
                res = res | configStore.Remove(id);
            }

            return res;
        }

        /// <summary>
        /// Reads the stored item before and after the update, so an enabled-state change is logged
        /// apart from the general modified entry.
        /// </summary>
        public virtual bool Modify(TCollectionItem item)
        {
            var before = Get(item.ID);
            var isEnablePrev = before.Enabled;

            bool res = configStore.Modify(item);

            // Enabled is read back from the store rather than from item, so the log reflects what
            // the store kept.
            var after = Get(item.ID);
            var isEnableNext = after.Enabled;
            
            if (res)
            {
                var logger = LogManager.GetLogger(GetLoggerName(item.ID));
                logger.LogWithCode(PBXLogCodes.InfoExtensionModified, item.ID, DisplayName);

                // For example, a stored value of true before and false after logs "Disabled".
                if (isEnablePrev != isEnableNext)
                    logger.LogWithCode(PBXLogCodes.InfoExtensionEnabled_Disabled, item.ID, !isEnableNext ? "Disabled" : "Enabled");
            }

            return res;
        }

        public virtual TCollectionItem Get(String name)
        {
            return configStore.Get(name);
        }

        public virtual List<TCollectionItem> GetAllConfig()
        {
            return configStore.GetAll();  
        }

        /// <summary>
        /// Reserved IDs are rejected with false before the store is touched. On success the log
        /// names ExtensionType rather than DisplayName, and the provider manager is told about the
        /// new ID.
        /// </summary>
        public virtual Boolean Add(TCollectionItem item)
        {
            if (reservationContainer.Contains(item.ID))
            {
                return false;
            }
            
            // The caller's Enabled value is overwritten, so every added entry starts enabled.
            item.Enabled = true;
            bool isAdded = configStore.Add(item);

            if (isAdded)
            {
                var logger = LogManager.GetLogger(GetLoggerName(item.ID));
                logger.LogWithCode(PBXLogCodes.InfoExtensionAdded, item.ID, ExtensionType.ToString());


                var providerManager = ServiceLocator.GetService<IExtensionProviderManager>();
                providerManager.OnExtensionAdded(item.ID);
            }

            return isAdded;
        }
        #endregion


        #region IEntityConfigGUIService
        public string GetDisplayName()
        {
            return DisplayName;
        }
        #endregion

        #region IOutsideLineConfigGUIService

        /// <summary>
        /// Removes settings.
        /// Removes the extension from the collection and if flag isRemoveRules has been set
        /// then removes all the dependent dial rules of the extension.
        /// </summary>
        /// <param name="name">the name of the extension</param>
        /// <param name="isRemoveRules">remove dependent dial rules too?</param>
        /// <returns>true for success, false for error</returns>
        public virtual Boolean RemoveWithRule(String name, Boolean isRemoveRules)
        {
            if (isRemoveRules)
            {
                // Dial rules are removed before the store entry, whether or not the store removal
                // then succeeds.
                DialplanConfigStore.RemoveAtSpecificSourceorOrDestination(name);
            }
            bool res = configStore.Remove(name);

            if (res)
            {
                var logger = LogManager.GetLogger(GetLoggerName(name));
                logger.LogWithCode(!isRemoveRules ? PBXLogCodes.InfoExtensionRemoved : PBXLogCodes.InfoExtensionRemovedWithRules, name, DisplayName);

                OnExtensionRemoved(name);
            }

            return res;
        }
        #endregion

        #region IExtensionInfoService

	    public ExtensionType GetExtensionType()
	    {
	        return ExtensionType;
	    }

	    public string GetMainTitle()
	    {
            return DisplayName;
	    }

        public string GetLongDescription()
        {
            return this.LongDescription;
        }

	    public string GetConfigGuideUrl()
	    {
	        return this.ConfigGuideURL;
	    }

	    public string GetBasicImage()
	    {
	        return this.CategoryIcon;
	    }
	    

	    /// <summary>
	    /// Falls back to the category icon for a null or unknown ID. Otherwise it returns the icon
	    /// chosen by GetExtensionInfo, such as EnabledIcon for an enabled, live entry.
	    /// </summary>
	    public string GetStatusImage(string id)
        {
            if (id == null)
            {
                return GetBasicImage();
            }
            var config = Get(id);
            if (config == null)
            {
                return GetBasicImage();
            }

            var info = GetExtensionInfo(id);
            return info != null ? info.StatusIconURL : GetBasicImage();
        }

        public string GetDisabledImage()
	    {
	        return this.DisabledIcon;
	    }

	    /// <summary>
        /// Returns now available Notifications for this extension. Should only work for Outside Lines.
        /// </summary>
        public virtual List<NotificationEntry> GetNotifications(string id)
        {

            // Other extension types get an empty list, never null.
            if (this.ExtensionType == ExtensionType.OutsideLine)
            {
                return GetOutsideLineNotifications(id);
            }

            return new List<NotificationEntry>();
        }

        #endregion

        /// <summary>
        /// Extension-type entries never get auto rules. A null result from the dial plan store means no
        /// rule was created, and false is returned.
        /// </summary>
        public virtual bool GenerateAutoInboundRule(String id, String destinationExtID, RuleScope scope)
        {
            if (ExtensionType == ExtensionType.Extension )
            {
                return false;
            }

            // Any non-null result counts as success; the value itself is not used.
            var res= DialplanConfigStore.AddOutsideLineAutoInboundRule(id, destinationExtID, scope);

            if (res == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same rules as the inbound variant: Extension-type entries get false, and a null result from
        /// the store gives false.
        /// </summary>
        public virtual bool GenerateAutoOutboundRule(string id, string prefix)
        {
            if (ExtensionType == ExtensionType.Extension)
            {
                return false;
            }

            // As in the inbound case, only the null check on the store's result decides the return
            // value.
            var res = DialplanConfigStore.AddOutsideLineAutoOutboundRule(id, prefix);

            if (res == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects status, icons, description, client and call info for one ID into an
        /// ExtensionInfo. The ID fills two constructor positions. Subclasses shape the result by
        /// overriding GetDescription, GetClientInfo and GetCallInfo.
        /// </summary>
        public virtual ExtensionInfo GetExtensionInfo(string id)
        {
            string statusIconUrl = string.Empty;
            string statusImageUrl = string.Empty;
            var link = new ActionUrl(string.Format(DisplayName + ": {0}", id), "DetailsIndex", DetailsControllerName);
            var status = GetExtensionStatus(id);
            switch (status.StatusType)
            {
                case ExtensionGUIStatusType.Enabled:
                    statusIconUrl = EnabledIcon;
                    statusImageUrl = "/Content/_images/EntityDetails/notification_done.png";
                    break;
                case ExtensionGUIStatusType.Disconnected:
                    statusIconUrl = DisconnectedIcon;
                    statusImageUrl = "/Content/_images/EntityDetails/notification_error.png";
                    break;
                case ExtensionGUIStatusType.Disabled:
                // NotFound shares the disabled icon and the warning image with Disabled.
                case ExtensionGUIStatusType.NotFound:
                    statusIconUrl = DisabledIcon;
                    statusImageUrl = "/Content/_images/EntityDetails/notification_warning.png";
                    break;
            }
            var description = GetDescription(id);
            var sClientInfo = GetClientInfo(id);


            var sCallInfo = GetCallInfo(id);
            // With no call, the text is the fixed no-call text and the action and controller are
            // null. Otherwise the link points to the Index action of CallHistory.
            var callInfo = new ActionUrl(sCallInfo ?? "No call in progress", sCallInfo == null ? null : "Index", sCallInfo == null ? null : "CallHistory");

            return new ExtensionInfo(ExtensionType, id, id,
                TypeName, status.DetailedStatus, DisplayName, link, statusImageUrl, status.StatusType, statusIconUrl,
                description, sClientInfo, sCallInfo, callInfo);
        }

        /// <summary>
        /// Empty by default; subclasses override it to supply the text.
        /// </summary>
        protected virtual string GetClientInfo(string id)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns null when the ID takes part in no unfinished session. Otherwise it returns a
        /// summary; for example, a call from 100 to 200, both extensions, plus one from 100 to
        /// line1 dialled as 9876 give "2 calls: 100 -&gt; 200, line1 &lt;- 9876".
        /// </summary>
        protected virtual string GetCallInfo(string id)
        {
            var sessions = from item in callManager.ActiveSessions
                           where !item.SessionState.IsCompleted()
                           where (item.CalleeInfo.Owner.ExtensionID == id || item.CallerInfo.Owner.ExtensionID == id)
                           select item;

            // The query runs once here, so the counting and indexing below work on one fixed set
            // of sessions.
            var sessionList = sessions as IList<ISession> ?? sessions.ToList();
            if (!sessionList.Any()) return null;

            var sb = new StringBuilder();
            if(sessionList.Count() == 1) sb.Append("1 call"); else sb.Append(string.Format("{0} calls", sessionList.Count()));        
            sb.Append(": ");

            // IDs of the Extension-type categories, used to tell whether each party of a session
            // is an extension.
            var extensionTypes = ServiceLocator.GetService<IExtensionCategoryContainer>().GetExtensionTypes(ExtensionType.Extension);
 
            for (var i = 0; i != sessionList.Count(); i++)
            {
                var session = sessionList[i];

                if (i != 0) sb.Append(", ");

                // When the caller belongs to the Extension set and the callee does not, the callee is
                // shown on the left with "<-". Otherwise it is caller "->" callee.
                if (extensionTypes.Contains(session.CallerInfo.Owner.ExtensionID) && !extensionTypes.Contains(session.CalleeInfo.Owner.ExtensionID))
                {
                    // The dialled number replaces the callee's ID only when it is present,
                    // non-empty and differs from that ID.
                    if (session.CalleeInfo.DialInfo != null && session.CalleeInfo.DialInfo.Dialed != session.CalleeInfo.Owner.ExtensionID && !string.IsNullOrEmpty(session.CalleeInfo.DialInfo.Dialed))
                    {
                        sb.AppendFormat("{0} <- {1}", session.CalleeInfo.Owner.ExtensionID, session.CalleeInfo.DialInfo.Dialed);
                    }

                    else
                    {
                        sb.AppendFormat("{0} <- {1}", session.CalleeInfo.Owner.ExtensionID, session.CalleeInfo.Owner.ExtensionID);
                    }
                }
                else
                {
                    if (session.CalleeInfo.DialInfo != null && session.CalleeInfo.DialInfo.Dialed != session.CalleeInfo.Owner.ExtensionID && !string.IsNullOrEmpty(session.CalleeInfo.DialInfo.Dialed))
                    {
                        sb.AppendFormat("{0} -> {1}", session.CallerInfo.Owner.ExtensionID, session.CalleeInfo.DialInfo.Dialed);
                    }
                    else
                    {
                        sb.AppendFormat("{0} -> {1}", session.CallerInfo.Owner.ExtensionID, session.CalleeInfo.Owner.ExtensionID);
                    }
                }
            }          
            
            return sb.ToString();
        }

        /// <summary>
        /// Empty by default; subclasses override it to supply a description.
        /// </summary>
        protected virtual string GetDescription(string id)
        {
            return string.Empty;
        }

        /// <summary>
        /// Shared post-removal step of Remove and RemoveWithRule.
        /// </summary>
        private void OnExtensionRemoved(string name)
        {
            DropExtensionDatabase(name);
            var providerManager = ServiceLocator.GetService<IExtensionProviderManager>();
            providerManager.OnExtensionRemoved(name);
        }
        /// <summary>
        /// This name also identifies the entry's stored collection, so it must stay the same for a
        /// given ID for the removal drop to hit that entry's data.
        /// </summary>
        public abstract string GetLoggerName(string id);

        private void DropExtensionDatabase(string id)
        {
            string loggerName = GetLoggerName(id);
            extensionContainerDao.DropCollection(loggerName);
        }


    }

    /// <summary>
    /// Fixes TSettings to CollectionConfigs&lt;TItem&gt;, so subclasses give only the store and
    /// item types.
    /// </summary>
    public abstract class BaseExtensionProvider<TConfigStore, TItem>
        : AbstractExtensionProvider<TConfigStore, CollectionConfigs<TItem>, TItem>
        where TConfigStore : class, ICollectionConfigStore<CollectionConfigs<TItem>, TItem>
        where TItem : EventArgs, IBaseExtensionConfig, new()
    {
    }

    #region Extension Status Types

    /// <summary>
    /// Pairs the status kind with the text shown for it, which comes from the provider's Status
    /// properties. The DataMember fields are the parts included when serialized.
    /// </summary>
    [DataContract]
    public class ExtensionGUIStatus
    {
        [DataMember]
        public ExtensionGUIStatusType StatusType;
        [DataMember]
        public string DetailedStatus; 

        public ExtensionGUIStatus(ExtensionGUIStatusType statusType, string detailedStatus)
        {
            this.StatusType = statusType;
            this.DetailedStatus = detailedStatus;            
        }
    }


    #endregion
}
