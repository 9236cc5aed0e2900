/*
 * Supplies the extension manager with everything it shows for ring groups: names, descriptions,
 * icons, category placement, notifications, status text and list info. Configs are read from the
 * ring group config store through the base provider. Members are checked against other extensions,
 * which are obtained through ServiceLocator. GetNotifications raises an error when an enabled
 * group has no usable member. GetExtensionStatus builds a colored link for each member and a count
 * of active members. GetExtensionInfo replaces the display name with the group's description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenvoNo.RingGroup;
using VeltaBex.Config.RingGroup;
using VeltaBex.GUI;
using VeltaBex.GUI.Extension;
using GarmeNia.ServiceLocator;
using EltaTor;
using EltaTor.Templates.Notifications;
using GarmeNia.WCF;

namespace ZenvoNo.GUI.RingGroup
{
    [WCFService(typeof(RingGroupExtensionProvider), typeof(IRingGroupsGUIService))]
    internal class RingGroupExtensionProvider : BaseExtensionProvider<IRingGroupConfigStore, RingingGroupConfig>, IRingGroupsGUIService
    {
        public override string DisplayName
        {
            get { return "Ring group"; }
        }

        public override string ShortDescription
        {
            get { return "Setup a ring group to ring several extensions at the same time on incoming calls."; }
        }

        public override string LongDescription
        {
            get { return "Ring group is a group of extensions which can be called at once with different calling strategies by calling a single number."; }
        }

        public override string ConfigGuideURL
        {
            get { return "http://www.pbx-guide.example/ring-group-734.html"; }
        }
        #region strings

        public override string CategoryIcon
        {
            get { return "DllResources/ZenvoNo/GUI/Content/extension_ringgroup.png"; }
        }

        public override string EnabledIcon
        {
            get { return "DllResources/ZenvoNo/GUI/Content/extension_ringgroup_ok.png"; }
        }

        public override string DisabledIcon
        {
            get { return "DllResources/ZenvoNo/GUI/Content/extension_ringgroup_disable.png"; }
        }

        public override string DisconnectedIcon
        {
            get { return "DllResources/ZenvoNo/GUI/Content/extension_ringgroup_error.png"; }
        }
        #endregion

        /// <summary>
        /// For id "300" this gives "Extension.RingGroup.300".
        /// </summary>
        public override string GetLoggerName(string id)
        {
            return "Extension.RingGroup." + id;
        }

        public override ExtensionType ExtensionType
        {
            get { return ExtensionType.Extension; }
        }

        public override string TypeName
        {
            get { return RingingGroupExtension.TypeName; }
        }

        protected override string DetailsControllerName
        {
            get { return RingGroupDetailsController.ControllerName; }
        }

        public override string CategoryName
        {
            get { return "Standard Extensions"; }
        }

        public override int CategoryItemOrder
        {
            get { return 2; }
        }
        public override int CategoryOrder
        {
            get { return 1; }
        }

        /// <summary>
        /// Returns an empty list for an unknown id or a disabled group. Otherwise it returns at
        /// most one error entry, added when no member is usable.
        /// </summary>
        public override List<NotificationEntry> GetNotifications(string id)
        {
            List<NotificationEntry> notifications = new List<NotificationEntry>();
            VeltaBex.Config.RingGroup.RingingGroupConfig config = Get(id);
            if (config == null)
            {
                return notifications;
            }
            if (config.Enabled && config.Members.Count >= 0)
            {
                var extensionManager = ServiceLocator.GetService<IExtensionProviderManager>();
                // Collects the names of every Extension-type entry known to the manager; a member
                // is valid only if it equals one of these names.
                List<string> avaibableLines = extensionManager.GetExtensionInfos().Where(item => item.ExtensionType == ExtensionType.Extension).Select(item => item.Name).ToList();
                bool haveValidMember = false;
                // A member counts only if its name matches an existing Extension-type entry.
                foreach (var m in config.Members)
                {
                    if (avaibableLines.Contains(m))
                    {
                        haveValidMember = true;
                        break;
                    }
                }
                // Any custom member makes the group count as valid, whether or not its configured
                // members exist.
                if (config.CustomMembers.Count > 0)
                {
                    haveValidMember = true;
                }
                if (!haveValidMember)
                {
                    string message = string.Format("{0} will not work properly, because no valid member is configured.", DisplayName);
                    // The entry reads "Ring group will not work properly, because no valid member
                    // is configured." and uses the ContactUsCode1005 notification id.
                    notifications.Add(new NotificationEntry(id, NotificationIds.ContactUsCode1005, NotificationLevel.Error, message));
                }
            }

            return notifications;
        }

        protected override string GetDescription(string id)
        {
            VeltaBex.Config.RingGroup.RingingGroupConfig config = Get(id);
            // An unknown id yields null rather than an empty description.
            if (config == null)
                return null;

            return config.Description;
        }

        protected override string GetClientInfo(string id)
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds the status text. Unknown ids show as not found and disabled groups as
        /// disabled, without checking members.
        /// </summary>
        public override ExtensionGUIStatus GetExtensionStatus(string id)
        {
            var config = configStore.Get(id);
            if (config == null)
                return new ExtensionGUIStatus(ExtensionGUIStatusType.NotFound, StatusNotFound);
            if (!config.Enabled)
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Disabled, StatusDisabled);

            // Maps each member to the HTML shown for it: a colored link, or HTML-encoded plain
            // text when the member has no details URL.
            Dictionary<string, string> extensionLinks = new Dictionary<string, string>();
            var extensionProvider = ServiceLocator.GetService<IExtensionProviderManager>();
            int validExtensions = 0;
            foreach(string member in config.Members)
            {
                ActionUrl url = extensionProvider.GetExtensionDetailsUrl(member);
                ExtensionGUIStatus status = extensionProvider.GetExtensionStatus(member);
                // A member without a details URL is shown as plain text and is not counted as
                // active.
                if (url == null)
                {
                    extensionLinks.Add(member, System.Net.WebUtility.HtmlEncode(member));
                    continue;
                }

                string colorClass;
                // A disabled member is gray, a warning member is red, and any other status is
                // green and counted as active.
                switch(status.StatusType)
                {
                    case ExtensionGUIStatusType.Disabled:
                        colorClass = "grayLink";
                        break;
                    case ExtensionGUIStatusType.Warning:
                        colorClass = "redLink";
                        break;
                    default:
                        colorClass = "greenLink";
                        ++validExtensions;
                        break;
                }

                // Builds a link like "/Controller/Action?id=201" and uses the member id as the
                // link text.
                extensionLinks.Add(member, string.Format("<a class='{3}' href='/{0}/{1}?id={2}'>{2}</a>", url.Controller, url.Action, member, colorClass));
            }

            // Custom members are always counted as active, but they are not added to the
            // denominator.
            validExtensions += config.CustomMembers.Count;
            // Ten or more members in total give a short text without links. For example, 9 members
            // with 7 green and 1 custom member give "8/9 active members".
            if (config.Members.Count + config.CustomMembers.Count >= 10)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, string.Format("{0}/{1} active member{2}", validExtensions, config.Members.Count, extensionLinks.Count > 1 ? "s" : string.Empty));
            }
            // The dictionary holds an entry for every member, so this warning appears only when
            // both member lists are empty.
            if (extensionLinks.Count == 0 && config.CustomMembers.Count == 0)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Warning, "No active members");
            }
            // For example, one gray and one green member give "1/2 members" followed by both
            // links, separated by ", ".
            return new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, string.Format("{0}/{1} member{2} ({3})", validExtensions, config.Members.Count, extensionLinks.Count > 1 ? "s" : string.Empty, string.Join(", ", extensionLinks.Values)));
        }

        public override ExtensionInfo GetExtensionInfo(string id)
        {
            // The base info is returned unchanged when no config exists for the id.
            ExtensionInfo info = base.GetExtensionInfo(id);
            var config = configStore.Get(id);
            if (config != null)
            {
                info.DisplayName = config.Description;
            }
            return info;
        }
    }
}
