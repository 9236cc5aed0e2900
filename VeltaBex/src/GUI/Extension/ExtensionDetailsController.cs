/*
 * Builds the details page for an extension or outside line. The constructor gets the WCF service
 * proxies that the overridden details hooks use. When the extension has active calls, the
 * information and example panels are replaced by a live call view. Notifications are rewritten
 * into actionable rule entries, and a dial-plan link is inserted into the manage panel. Activity
 * items are added for calls, history and the owning user. The delete actions remove the extension,
 * with or without its rules, together with its notification filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using VeltaBex.CallHistory;
using VeltaBex.Config;
using VeltaBex.Config.DialPlan;
using VeltaBex.GUI.Dialplan;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.Notifications;
using VeltaBex.GUI.User;
using VeltaBex.CountryCode;
using EltaTor;
using EltaTor.Helpers;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using EltaTor.Templates.Notifications;
using Ozeki.VoIP.PBX.Session;

namespace VeltaBex.GUI.Extension
{
    public abstract class ExtensionDetailsController<T, GS> : EntityDetailsController<T, GS> where T : IBaseExtensionConfig where GS : class, IExtensionGUIService<T>
    {
        protected IDialplanService DialplanService { get; private set; }
        protected IUserGUIService UserGuiService { get; private set; }
        protected ICountryCodeService CountryCodeService { get; private set; }

        private ExtensionComboBoxItemProvider extensionItemProvider;
        private ICallInformationService _informationService;
        private PageResult<CallHistoryEntry> callHistoryInfo;

        /// <summary>
        /// Asks the GUI service for the extension type. NotFoundURL and UninstallRedirectURL both
        /// branch on this, so it picks between the outside-line pages and the extension pages.
        /// </summary>
        protected virtual bool IsOutsideLine
        {
            get
            {
                var extensionGuiService = GuiService;
                return extensionGuiService.GetExtensionType() == ExtensionType.OutsideLine;
            }
        }

        /// <summary>
        /// All four service proxies and the combo-box provider are created per controller instance.
        /// Every later hook reads them without null checks.
        /// </summary>
        protected ExtensionDetailsController()
        {
            UserGuiService = CreateWCFService<IUserGUIService>();
            DialplanService = CreateWCFService<IDialplanService>();
            extensionItemProvider = new ExtensionComboBoxItemProvider();
            CountryCodeService = CreateWCFService<ICountryCodeService>();
            _informationService = CreateWCFService<ICallInformationService>();
        }

        protected override PostURL NotFoundURL
        {
            get
            {
                return (IsOutsideLine) ? ActionNamesController.OutsideLinesGridAction : ActionNamesController.ExtensionsGridAction;
            }
        }

        /// <summary>
        /// When the call-information service reports any active call for id, the normal information
        /// category is replaced by the active-calls view.
        /// </summary>
        protected override DetailsCategory CreateInformation(string id = null)
        {
            if (!_informationService.AreThereAnyActiveCalls(id))
            {
                return base.CreateInformation(id);
            }
            return CreateCallInformation(id);
        }



        /// <summary>
        /// Makes the same check as CreateInformation, so while calls are active both categories
        /// render the same CreateCallInformation view.
        /// </summary>
        protected override DetailsCategory CreateExampleSolutions(string id = null)
        {
            if (!_informationService.AreThereAnyActiveCalls(id))
            {
                return base.CreateExampleSolutions(id);
            }
            return CreateCallInformation(id);
        }

        /// <summary>
        /// Fetches the notifications, drops the ones hidden for this id, then maps each remaining
        /// one in order. Inbound rule types become inbound entries, outbound rules become entries
        /// with a generated prefix, and SIP mapping gets a link appended. Any other type is passed
        /// through unchanged.
        /// </summary>
        protected override List<NotificationEntry> GetNotifications(string id)
        {
            var guiService = GuiService;

            var notifications = guiService.GetNotifications(id);
            notifications = PbxGuiService.FilterHiddenNotifications(id, notifications);

            var notificationEntries = new List<NotificationEntry>();

            foreach (var notification in notifications)
            {
                if (notification.Type == NotificationTypes.InboundCallRule || notification.Type == NotificationTypes.InboundMessageRule)
                {
                    // True for InboundCallRule and false for InboundMessageRule, because only
                    // those two types reach this branch.
                    var call = notification.Type != NotificationTypes.InboundMessageRule;
                    // Offers only plain extensions, sorted by ExtensionComparer, as the possible
                    // destinations of the inbound rule.
                    var entries = PbxGuiService.GetExtensionsByType(ExtensionType.Extension);
                    entries.Sort(new ExtensionComparer());
                    var inboundentry = new InboundRuleNotificationEntry()
                    {
                        NotificationID = NotificationIds.InboundRule,
                        Extensions = entries,
                        ExtensionID = id,
                        Calls = call,
                    };
                    notificationEntries.Add(inboundentry);
                }
                else if (notification.Type == NotificationTypes.OutboundCallRule)
                {
                    // Asks the dial-plan service to propose a prefix, which the outbound entry
                    // presents for the auto rule.
                    var prefix = DialplanService.GenerateAutoPrefix();
                    var outboundentry = new OutboundRuleNotificationEntry()
                    {
                        NotificationID = NotificationIds.OutboundRule,
                        OutboundPrefix = prefix,
                        ExtensionID = id,
                    };
                    notificationEntries.Add(outboundentry);
                }
                else if (notification.Type == NotificationTypes.SipMapping)
                {
                    // Appends an anchor to the service's message that opens the add-rule page
                    // prefilled with the Messages filter type and this extension as the
                    // destination.
                    var message = notification.Message +
                        "<a href='/Dialplan/AddRule/?type=" + RuleFilterType.Messages + "&destId=" + id + "'>" + "Create dial plan rule</a>.";
                    var sipMappingEntry = new NotificationEntry(id, NotificationIds.SipMapping, notification.Level, message);
                    notificationEntries.Add(sipMappingEntry);
                }
                else
                {
                    notificationEntries.Add(notification);
                }
            }

            return notificationEntries;
        }

        /// <summary>
        /// JSON endpoint: Success carries whatever the GUI service returns for creating the
        /// outbound rule with the given prefix.
        /// </summary>
        public ActionResult GenerateOutsideLineAutoOutboundRule(string extensionID, string prefix)
        {
            var extensionGuiService = GuiService;
            var result = extensionGuiService.GenerateAutoOutboundRule(extensionID, prefix);

            return new JsonResult { Data = new { Success = result } };
        }

        public ActionResult GenerateOutsideLineAutoInboundRule(string extensionID, string destinationExtID, RuleScope scope)
        {
            var extensionGuiService = GuiService;
            var result = extensionGuiService.GenerateAutoInboundRule(extensionID, destinationExtID, scope);

            return new JsonResult { Data = new { Success = result } };
        }

        protected override ActionLink CreateUninstallLink(string id)
        {
            // Builds a javascript: URL that passes the controller name, id and redirect URL, each
            // in single quotes, to the client-side uninstall confirmation.
            var action = "javascript:EntityDetails.confirmExtUninstall('" + ControllerNameHelper.GetContextControllerName(ControllerContext) + "', '" + id + "', '" + UninstallRedirectURL + "');";
            return new ActionLink("Uninstall", action, null, null);
        }

        protected override string UninstallRedirectURL
        {
            get
            {
                // For example, an outside line gives "/OutsideLines/Index" and any other type
                // gives "/Extensions/Index".
                var controller = (IsOutsideLine) ? "OutsideLines" : "Extensions";
                return String.Format("/{0}/Index", controller);
            }
        }

        protected override ManageModel CreateManageModel(string id)
        {
            var model = base.CreateManageModel(id);
            var dialPlanLink = CreateDialPlanLink(id);
            if (dialPlanLink != null)
            {
                // Index 2 makes the link the third item. The base model must already hold at least
                // two items, or List.Insert throws ArgumentOutOfRangeException.
                model.Items.Insert(2, dialPlanLink);
            }
            return model;
        }

        /// <summary>
        /// This is virtual, and a null result makes CreateManageModel skip the link, so a subclass
        /// can hide it.
        /// </summary>
        protected virtual DetailsPanelLinkItem CreateDialPlanLink(string id)
        {
            return new DetailsPanelLinkItem()
            {
                Name = "DialPlan",
                Image = "/Content/_images/EntityDetails/dialplan_rules.png",
                ActionLink = new ActionLink("Dialplan rules", "Index", "Dialplan", new { groupName = "", filterBy = id, searchword = id })
            };
        }

        /// <summary>
        /// Passes false to RemoveWithRule, which is the only difference from DeletewithRule. The
        /// notification filters for id are removed in both cases before redirecting.
        /// </summary>
        public override ActionResult Delete(string id)
        {
            var guiService = GuiService;
            guiService.RemoveWithRule(id, false);
            PbxGuiService.RemoveNotificationFilters(id);
            return RedirectNotFound();
        }

        public ActionResult DeletewithRule(string id)
        {
            var guiService = GuiService;
            guiService.RemoveWithRule(id, true);
            PbxGuiService.RemoveNotificationFilters(id);
            return RedirectNotFound();
        }

        protected override ActivityModel CreateActivityModel(string id)
        {
            var model = base.CreateActivityModel(id);
            // Items are added in a fixed order: active calls, then history, then the user item
            // only when it can be resolved.
            model.Items.Add(CreateActiveCallsItem(id));
            model.Items.Add(CreateCallHistoryItem(id));
            var userItem = CreateUserItem(id);
            if (userItem != null)
            {
                model.Items.Add(userItem);
            }
            return model;
        }

        /// <summary>
        /// Counts unended sessions in the cached call history. For example, 0 gives "0 (No call is
        /// in progress)", 1 gives "1 call" and 3 gives "3 calls". All three labels link to the
        /// extension's call history.
        /// </summary>
        protected ActivityItem CreateActiveCallsItem(string id)
        {
            var item = new ActivityItem("Calls")
            {
                Name = "ActiveCalls"
            };

            var activeCalls = GetActiveCalls(id);
            string text;
            if (activeCalls == 0)
            {
                text = String.Format("{0} (No call is in progress)", activeCalls);
            }
            else if (activeCalls == 1)
            {
                text = String.Format("{0} call", activeCalls);
            }
            else
            {
                text = String.Format("{0} calls", activeCalls);
            }

            item.ActionLink = new ActionLink(text, "CallHistory", "ExtensionCallHistory", new { id = id });

            return item;
        }

        protected ActivityItem CreateCallHistoryItem(string id)
        {
            var item = new ActivityItem("History") { Name = "CallHistory" };

            // The search criteria come from a filter whose General field is the extension id, and
            // the value the service returns becomes the link text as is.
            var count = PbxGuiService.GetCallHistoryInfo(id, GetSearchCriteria(new CallHistorySearchFilterProperties() { General = id }));

            item.ActionLink = new ActionLink(count, "CallHistory", "ExtensionCallHistory", new { id = id });

            return item;
        }

        /// <summary>
        /// Returns null when the extension does not exist, is not a user extension, or names a user
        /// the user service cannot find. CreateActivityModel then omits the item.
        /// </summary>
        protected ActivityItem CreateUserItem(string id)
        {
            var extensionGuiService = GuiService;
            var ext = extensionGuiService.Get(id);
            if (ext == null)
            {
                return null;
            }

            var uExt = ext as IBaseUserExtensionConfig;
            if (uExt == null)
            {
                return null;
            }


            var user = UserGuiService.Get(uExt.UserID);
            if (user == null)
            {
                return null;
            }

            // Shows the user's full name and falls back to the username when the full name is
            // empty. The link is keyed by username and loads in the parent frame.
            var item = new ActivityItem("User")
            {
                Name = "User",
                ActionLink = new ActionLink(string.IsNullOrEmpty(user.ContactDetails.FullName) ? user.Username : user.ContactDetails.FullName, "DetailsIndex", "UserDetails", new { id = user.Username }),
                LoadTarget = DetailsLoadTarget.Parent
            };
            return item;
        }

        /// <summary>
        /// Loads the active calls for id and replaces every caller id or dialed number of at least
        /// 8 characters with country-code HTML. For example, a 7-character caller id is left as it
        /// is.
        /// </summary>
        protected DetailsCategory CreateCallInformation(string id)
        {
            var model = new CallInformationModel();

            model.CallInformations = _informationService.GetCallInformations(id);

            foreach (var callInformation in model.CallInformations)
            {
                if(callInformation.CallerId.Length >= 8)
                {
                    callInformation.CallerId = CountryCodeService.GetCountryCodeInformationHtml(callInformation.CallerId);
                }

                if (callInformation.DialedNumber.Length >= 8)
                {
                    string info = CountryCodeService.GetCountryCodeInformationHtml(callInformation.DialedNumber);

                    callInformation.DialedNumber = info;
                    // Destination receives the dialed number's HTML, not a value of its own.
                    callInformation.Destination = info;
                }
            }

            return new DetailsCategory("Active calls", "EntityDetails/CallInformation", model);
        }

        /// <summary>
        /// Fetches up to 10000 history rows from offset 0, sorted ascending by the "UseDefault"
        /// column. The page is kept in callHistoryInfo, so later calls on this controller instance
        /// reuse it instead of asking the service again.
        /// </summary>
        private PageResult<CallHistoryEntry> GetCallHistory(string id)
        {
            if (callHistoryInfo == null)
            {
                callHistoryInfo = PbxGuiService.GetCallHistoryInfos(0, 10000, "UseDefault", "ASC",GetSearchCriteria(new CallHistorySearchFilterProperties() { General = id }));
            }
            return callHistoryInfo;
        }
        private int GetCallCount(string id)
        {
            var query = GetCallHistory(id);
            return query.RowCount;
        }

        private int GetActiveCalls(string id)
        {
            var query = GetCallHistory(id);
            // An entry counts as active when SessionStateEx does not report its session state as
            // ended. Only rows inside the cached page are counted.
            return query.Items.Count(entry => !SessionStateEx.IsSessionEnded(entry.SessionState));
        }
    }
}
