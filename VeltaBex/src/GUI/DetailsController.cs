/*
 * Builds the details panel shown for an entity in an MVC web GUI. DetailsController supplies
 * shared categories (message, information, example solutions) and the URLs for the configure page
 * and the log. EntityDetailsController, generic over a config type T and a service GS, reads the
 * config through services it creates in its constructor, then assembles title, manage, activity
 * and solution categories into a NewDetailsModel. A null id yields the installation model. A known
 * id yields the modify model, and an unknown id yields null, which actions turn into a not-found
 * redirect. Enable, Disable and Delete change state through the services and then re-render or
 * redirect.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using VeltaBex.Config;
using VeltaBex.GUI.Extension;
using EltaTor;
using EltaTor.ExampleSolutions;
using EltaTor.Helpers;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using EltaTor.Templates.EntityDetails;
using System;
using VeltaBex.GUI.Abstract;
using EltaTor.Templates.Notifications;

namespace VeltaBex.GUI
{
    /// <summary>
    /// Subclasses supply the titles, texts, solution category and logger name; the shared members
    /// here combine them into details categories and PostURLs.
    /// </summary>
    public abstract class DetailsController : AbstractDetailsController
    {
        #region abstracts and overrides

        /// <summary>
        /// Used as the controller part of the configure URL built by GetConfigureAction.
        /// </summary>
        protected abstract string ConfigControllerName { get; }
        protected abstract string MainTitle { get; }
        protected abstract string InformationText { get; }
        protected abstract SolutionCategory ExampleSolutionCategory { get; }
        protected abstract string BasicImage { get; }
        protected abstract override NewDetailsModel CreateModel();

        /// <summary>
        /// The returned name travels as the loggerName route value to the Log controller's ShowLog
        /// action.
        /// </summary>
        protected abstract string GetLoggerName(string id);

        /// <summary>
        /// Missing models and deletions send the user back to the extensions grid action through
        /// this URL.
        /// </summary>
        protected override PostURL NotFoundURL
        {
            get { return ActionNamesController.ExtensionsGridAction; }
        }

        #endregion

        #region virtuals

        /// <summary>
        /// For a MainTitle of "Dialer" and id "42" this yields "Dialer: 42"; the installation model
        /// passes "Installation" instead of an id.
        /// </summary>
        protected virtual string GetTabHeader(string id)
        {
            return string.Format("{0}: {1}", MainTitle, id);
        }

        /// <summary>
        /// Uses the same Message view as CreateInformation but under the category name "Message",
        /// with caller-supplied text instead of InformationText.
        /// </summary>
        protected DetailsCategory CreateMessage(string text)
        {
            InformationModel model = new InformationModel() {Text = text};
            return new DetailsCategory("Message", "EntityDetails/Message", model);
        }

        protected virtual DetailsCategory CreateInformation(string id = null)
        {
            InformationModel model = new InformationModel() {Text = InformationText};
            return new DetailsCategory("Information", "EntityDetails/Message", model);
        }

        /// <summary>
        /// Looks up the solution for ExampleSolutionCategory in the SolutionContainer singleton and
        /// wraps it for the Solutions view.
        /// </summary>
        protected virtual DetailsCategory CreateExampleSolutions(string id = null)
        {
            Solution exampleSolution = SolutionContainer.Instance.GetSolutionsByCategory(ExampleSolutionCategory);
            SolutionModel model = new SolutionModel() {ExampleSolution = exampleSolution};
            return new DetailsCategory("Solutions", "EntityDetails/Solutions", model);
        }

        protected virtual PostURL GetConfigureAction(string id = null)
        {
            return new PostURL(
                "Index",
                ConfigControllerName,
                new {id, @new = true}
                );
        }

        /// <summary>
        /// The modify model opens on the log by default; override to open a different page first.
        /// </summary>
        protected virtual PostURL GetStartPage(string id)
        {
            return GetLogAction(id);
        }

        protected PostURL GetLogAction(string id)
        {
            string loggerName = GetLoggerName(id);
            // Besides the logger name, the route values fix noBaseModel to false and take
            // displayRawLog from the overridable GetDisplayRawLog.
            return new PostURL("ShowLog", "Log", new {loggerName, noBaseModel = false, displayRawLog = GetDisplayRawLog()});
        }

        /// <summary>
        /// Override to return true when the log page should show raw entries.
        /// </summary>
        protected virtual bool GetDisplayRawLog()
        {
            return false;
        }

        /// <summary>
        /// Uses the parameterless CreateModel, so on EntityDetailsController this always renders
        /// through the installation path.
        /// </summary>
        public ActionResult PanelView()
        {
            var model = CreateModel();
            if (model == null)
            {
                return RedirectNotFound();
            }
            return PartialView("EntityDetails/EntityDetailsControlPanel", model);
        }

        #endregion
    }

    /// <summary>
    /// T must expose Enabled, which the manage links and EnableDisable read and write; GS is the
    /// per-entity service used for lookup, modification and removal.
    /// </summary>
    public abstract class EntityDetailsController<T,GS> : DetailsController
        where T : IBaseExtensionConfig
        where GS : class, IEntityConfigDetailsGUIService<T>
    {
        #region properties

        /// <summary>
        /// Handles the cross-entity operations: status, enable/disable notifications, notification
        /// hiding and filter removal.
        /// </summary>
        protected IPBXGUIService PbxGuiService { get; private set; }
        protected GS GuiService { get; private set; } 

        #endregion

        #region abstracts and overrides

        protected abstract override string ConfigControllerName { get; }
        protected abstract string UninstallRedirectURL { get; }

        protected override string MainTitle
        {
            get
            {
                return GuiService.GetMainTitle();
            }
        }

        protected override string InformationText
        {
            get
            {
                return GuiService.GetLongDescription();
            }
        }

        protected override string BasicImage
        {
            get
            {
                return GuiService.GetBasicImage();
            }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Both services are created once per controller instance, and every later method relies on
        /// them being set.
        /// </summary>
        protected EntityDetailsController()
        {
            PbxGuiService = CreateWCFService<IPBXGUIService>();
            GuiService = CreateWCFService<GS>();
        }

        #endregion

        #region virtuals

        protected override string GetLoggerName(string id)
        {
            return GuiService.GetLoggerName(id);
        }

        /// <summary>
        /// Builds the install or modify model from the id, then lets ModifyStartPage adjust it from
        /// subMenu before rendering. An id with no stored config redirects to NotFoundURL.
        /// </summary>
        public virtual ActionResult DetailsIndex(string id, string subMenu = null)
        {
            NewDetailsModel model = CreateModel(id);
            if (model == null)
            {
                return RedirectNotFound();
            }
            ModifyStartPage(model, subMenu);
            return ViewDetails(model);
        }

        /// <summary>
        /// A null id means a new entity, so it gets the installation model; any other id is looked
        /// up and may return null.
        /// </summary>
        protected NewDetailsModel CreateModel(string id)
        {
            if (id == null)
            {
                return CreateNewModel();
            }
            return CreateModifyModel(id);
        }

        /// <summary>
        /// Delegates to the base Index action with a null id.
        /// </summary>
        public virtual ActionResult CreateNew()
        {
            return Index(null);
        }

        /// <summary>
        /// Sealed so that subclasses cannot change the parameterless path; they override
        /// CreateNewModel instead.
        /// </summary>
        protected override sealed NewDetailsModel CreateModel()
        {
            return CreateNewModel();
        }

        /// <summary>
        /// With MainTitle "Dialer" the layout gets id "new", header "Dialer: Installation", and a
        /// start page of the config controller's Index with id=null and new=true. Categories are
        /// added in the order title, message, solutions, information.
        /// </summary>
        protected virtual NewDetailsModel CreateNewModel()
        {
            string id = "new";

            string tabHeader = GetTabHeader("Installation");

            PostURL startPage = GetConfigureAction(null);
            // The name of the controller handling this request, also used in the uninstall
            // JavaScript call.
            string contextControllerName = ControllerNameHelper.GetContextControllerName(ControllerContext);

            DetailsLayoutProperties layoutProperties = new DetailsLayoutProperties(id, tabHeader, startPage, contextControllerName);

            NewDetailsModel model = new NewDetailsModel(layoutProperties);

            // A null id is passed through to GuiService.GetStatusImage for the title image.
            DetailsCategory titleCategory = CreateTitle(null, MainTitle, "Installation");
            model.Categories.Add(titleCategory);

            string message = "Please check the configuration and click OK to complete the installation.";
        
            DetailsCategory messageCategory = CreateMessage(message);
            model.Categories.Add(messageCategory);

            DetailsCategory suggestionsCategory = CreateExampleSolutions();
            model.Categories.Add(suggestionsCategory);

            DetailsCategory informationCategory = CreateInformation();
            model.Categories.Add(informationCategory);

            return model;
        }

        /// <summary>
        /// Returns null when GuiService has no config for the id, which callers treat as not found.
        /// CreateManageModel and CreateActivityModel each call GuiService.Get again, so one build
        /// queries the config three times.
        /// </summary>
        protected virtual NewDetailsModel CreateModifyModel(string id)
        {
            T config = GuiService.Get(id);

            if (config == null)
            {
                return null;
            }

            string entityId = id;

            string tabHeader = GetTabHeader(id);

            PostURL startPage = GetStartPage(id);
            string contextControllerName = ControllerNameHelper.GetContextControllerName(ControllerContext);

            DetailsLayoutProperties layoutProperties = new DetailsLayoutProperties(entityId, tabHeader, startPage, contextControllerName);

            NewDetailsModel model = new NewDetailsModel(layoutProperties)
                                    {
                                        EntityID = id
                                    };

            DetailsCategory titleCategory = CreateTitle(id, MainTitle, id);
            model.Categories.Add(titleCategory);

            DetailsCategory manageCategory = CreateManage(id);
            model.Categories.Add(manageCategory);

            DetailsCategory activityCategory = CreateActivity(id);
            // The base CreateActivity returns a message category instead of null, so this check
            // only matters when an override returns null.
            if (activityCategory != null){
                model.Categories.Add(activityCategory);
            }
            DetailsCategory suggestionsCategory = CreateExampleSolutions(id);
            model.Categories.Add(suggestionsCategory);

            model.Notifications = GetNotifications(id);

            return model;
        }

        /// <summary>
        /// Returns only the notifications partial, so the list can be refreshed without rebuilding
        /// the whole panel.
        /// </summary>
        public ActionResult Notifications(string id)
        {
            List<NotificationEntry> notifications = GetNotifications(id);
            GeneralNotificationModel model = new GeneralNotificationModel() {Notifications = notifications};

            return PartialView("Notifications/Layout", model);
        }

        /// <summary>
        /// The base implementation has no notifications; subclasses override this to fill the list
        /// used by both the modify model and the Notifications action.
        /// </summary>
        protected virtual List<NotificationEntry> GetNotifications(string id)
        {
            List<NotificationEntry> notifications = new List<NotificationEntry>();

            return notifications;
        }

        /// <summary>
        /// The id string must match a NotificationIds member name exactly, otherwise Enum.Parse
        /// throws ArgumentException and no JSON is returned.
        /// </summary>
        public ActionResult PermanentlyHideGuiNotificaiton(string extensionid, string GuiNotificiationId)
        {
            NotificationIds notificationId = (NotificationIds)Enum.Parse(typeof(NotificationIds), GuiNotificiationId);
            PbxGuiService.PermanentlyHideGuiNotificatin(extensionid, notificationId );
            return new JsonResult(){Data=new {result=true}};
        }

        /// <summary>
        /// Only the image depends on the entity, taken from GuiService.GetStatusImage with the
        /// given id.
        /// </summary>
        protected virtual DetailsTitleModel CreateTitleModel(string id, string mainTitle, string title)
        {
            DetailsTitleModel model = new DetailsTitleModel()
                                      {
                                          MainTitle = mainTitle,
                                          Title = title,
                                          Image = GuiService.GetStatusImage(id)
                                      };

            return model;
        }

        protected DetailsCategory CreateTitle(string id, string mainTitle, string title)
        {
            DetailsTitleModel model = CreateTitleModel(id, mainTitle, title);
            return new DetailsCategory("EntityDetails/Title", model);
        }

        /// <summary>
        /// If the config has disappeared, an empty message category takes the place of the manage
        /// panel so the category list still renders.
        /// </summary>
        protected DetailsCategory CreateManage(string id)
        {
            ManageModel model = CreateManageModel(id);
            if (model == null)
            {
                return new DetailsCategory("EntityDetails/Message", new InformationModel());
            }
            return new DetailsCategory("Manage", "EntityDetails/Manage", model);
        }

        /// <summary>
        /// Items appear in the order Configure, Log, Enable or Disable, Uninstall. Null is returned
        /// when the config is missing.
        /// </summary>
        protected virtual ManageModel CreateManageModel(string id)
        {
            ManageModel model = new ManageModel();

            T config = GuiService.Get(id);

            if (config == null)
            {
                return null;
            }
            
            PostURL configureUrl = GetConfigureAction(id);
            DetailsPanelLinkItem configureLink = new DetailsPanelLinkItem()
                                                 {
                                                     Name = "Configure",
                                                     Image = "/Content/_images/EntityDetails/configure.png",
                                                     ActionLink = new ActionLink("Configure", configureUrl.Action, configureUrl.Controller, configureUrl.RouteValues)
                                                 };
            model.Items.Add(configureLink);

            PostURL logUrl = GetLogAction(id);
            DetailsPanelLinkItem logLink = new DetailsPanelLinkItem()
                                            {
                                                Name = "Log",
                                                Image = "/Content/_images/EntityDetails/eventlog.png",
                                                ActionLink = new ActionLink("Log", logUrl.Action, logUrl.Controller, logUrl.RouteValues)
                                            };
            model.Items.Add(logLink);

            // Only the action opposite to the current state is offered. A null controller keeps
            // the link on this controller, and PanelView as the load target reloads the panel with
            // the EntityPanelView result.
            if (config.Enabled)
            {
                DetailsPanelLinkItem disable = new DetailsPanelLinkItem()
                                            {
                                                Name = "Disable",
                                                Image = "/Content/_images/EntityDetails/disable.png",
                                                ActionLink = new ActionLink("Disable", "Disable", null, new {id}),
                                                LoadTarget = DetailsLoadTarget.PanelView
                                            };
                model.Items.Add(disable);
            }
            else
            {
                DetailsPanelLinkItem enable = new DetailsPanelLinkItem()
                                            {
                                                Name = "Enable",
                                                Image = "/Content/_images/EntityDetails/enable.png",
                                                ActionLink = new ActionLink("Enable", "Enable", null, new { id }),
                                                LoadTarget = DetailsLoadTarget.PanelView
                                            };
                model.Items.Add(enable);
            }

            // Loads into the whole page because a confirmed uninstall leaves this entity's panel.
            DetailsPanelLinkItem deleteLink = new DetailsPanelLinkItem()
                                              {
                                                  Name = "Uninstall",
                                                  Image = "/Content/_images/EntityDetails/delete.png",
                                                  ActionLink = CreateUninstallLink(id),
                                                  LoadTarget = DetailsLoadTarget.Whole
                                              };
            model.Items.Add(deleteLink);

            return model;
        }
        protected virtual ActionLink CreateUninstallLink(string id)
        {
            // For context controller "Dialer", id "7" and redirect "/Grid", the link is
            // javascript:EntityDetails.confirmUninstall('Dialer', '7', '/Grid');
            string action = string.Format("javascript:EntityDetails.confirmUninstall('{0}', '{1}', '{2}');", ControllerNameHelper.GetContextControllerName(ControllerContext), id, UninstallRedirectURL);
            return new ActionLink("Uninstall", action, null, null);
        }

        /// <summary>
        /// After the state change, the panel is rebuilt so the Enable link becomes Disable and the
        /// status reflects the new state.
        /// </summary>
        public ActionResult Enable(string id)
        {
            EnableDisable(id, true);
            return EntityPanelView(id);
        }

        public virtual ActionResult Disable(string id)
        {
            EnableDisable(id, false);
            return EntityPanelView(id);
        }

        /// <summary>
        /// Does nothing when the config is missing or already in the requested state. Otherwise the
        /// PBX service is notified with the current user's name before the config is changed and
        /// saved.
        /// </summary>
        protected virtual void EnableDisable(string id, bool isEnabled)
        {
            T config = GuiService.Get(id);
            if (config != null)
            {
                if (config.Enabled && isEnabled)
                {
                    return;
                }
                if (!config.Enabled && !isEnabled)
                {
                    return;
                }
                PbxGuiService.SendEnableDisableNotification(id, isEnabled, HttpContext.User.Identity.Name);
                config.Enabled = isEnabled;
                GuiService.Modify(config);
            }
        }

        /// <summary>
        /// Removes the config first, then its notification filters, then redirects to the
        /// extensions grid.
        /// </summary>
        public virtual ActionResult Delete(string id)
        {
            GuiService.Remove(id);
            PbxGuiService.RemoveNotificationFilters(id);
            return RedirectNotFound();
        }

        /// <summary>
        /// Returns null for a missing config; otherwise the model holds a single availability item.
        /// </summary>
        protected virtual ActivityModel CreateActivityModel(string id)
        {
            ActivityModel activityModel = new ActivityModel();

            T config = GuiService.Get(id);
            if (config == null)
            {
                return null;
            }

            var availabilityItem = CreateAvailabilityItem(id);
            activityModel.Items.Add(availabilityItem);

            return activityModel;
        }

        protected virtual DetailsCategory CreateActivity(string id)
        {
            ActivityModel model = CreateActivityModel(id);
            if (model == null)
            {
                return new DetailsCategory("EntityDetails/Message", new InformationModel());
            }
            return new DetailsCategory("Activity", "EntityDetails/Activity", model);
        }

        /// <summary>
        /// Maps the PBX status to a name, an icon and the detailed status text. Any status type not
        /// listed leaves only what the "Status" constructor set.
        /// </summary>
        protected ActivityItem CreateAvailabilityItem(string id)
        {
            ActivityItem item = new ActivityItem("Status");
            ExtensionGUIStatus status = PbxGuiService.GetStatus(id);

            switch (status.StatusType)
            {
                case ExtensionGUIStatusType.Enabled:
                    item.Name = "Enable";
                    item.IconPath = "/Content/_images/EntityDetails/notification_done.png";
                    item.Text = status.DetailedStatus;
                    break;
                case ExtensionGUIStatusType.Disconnected:
                    item.Name = "Disconnect";
                    item.IconPath = "/Content/_images/EntityDetails/notification_error.png";
                    item.Text = status.DetailedStatus;
                    break;
                case ExtensionGUIStatusType.Disabled:
                    item.Name = "Disable";
                    item.IconPath = "/Content/_images/EntityDetails/notification_warning.png";
                    item.Text = status.DetailedStatus;
                    break;
            }
            return item;
        }

        /// <summary>
        /// An id with no config falls back to the installation model, so the panel still renders
        /// after a failed lookup.
        /// </summary>
        public ActionResult EntityPanelView(string id)
        {
            NewDetailsModel model = CreateModel(id);
            if (model == null)
            {
                model = CreateNewModel();
            }
            return PartialView("EntityDetails/EntityDetailsControlPanel", model);
        }

        /// <summary>
        /// Turns call-history filter properties into search criteria. Missing dates default to a
        /// window from 14 days before today at 00:00:00 up to today at 23:59:59.
        /// </summary>
        protected static SearchCriteria<VeltaBex.CallHistory.CallHistoryEntry> GetSearchCriteria(VeltaBex.CallHistory.CallHistorySearchFilterProperties properties)
        {
            Ozeki.VoIP.PBX.Session.SessionState sessionState;
            // An empty or unrecognised session state string falls back to NONE.
            if (!Enum.TryParse<Ozeki.VoIP.PBX.Session.SessionState>(properties.SessionState, out sessionState))
            {
                sessionState = Ozeki.VoIP.PBX.Session.SessionState.NONE;
            }
            string fromDateStr = properties.GetFromDateTime();
            if( fromDateStr == null)
            {
                // Built as a string in the same format that ParseExact expects below, so defaulted
                // and supplied dates go through one parse path.
                fromDateStr = DateTime.Today.Subtract( new TimeSpan(14, 00, 00, 00)).ToString("yyyy-MM-dd 00:00:00");
            }
            // A null format provider means the current culture is used; a supplied string in any
            // other layout throws FormatException.
            DateTime fromDate = DateTime.ParseExact(fromDateStr, "yyyy-MM-dd HH:mm:ss", null);
            string toDateStr = properties.GetToDateTime();
            if( toDateStr == null)
            {
                // Covers the whole of the current day by fixing the time to 23:59:59.
                toDateStr = DateTime.Today.ToString("yyyy-MM-dd 23:59:59");
            }
            DateTime toDate = DateTime.ParseExact(toDateStr, "yyyy-MM-dd HH:mm:ss", null);
            // The entry carries the field filters and the start date, while the end date is set on
            // the criteria as DateTimeTo.
            var specificFields = new global::VeltaBex.CallHistory.CallHistoryEntry (
                properties.Source,
                properties.Caller,
                properties.Callee,
                properties.Destination,
                sessionState,
                fromDate);
            SearchCriteria<VeltaBex.CallHistory.CallHistoryEntry> searchCriteria = new SearchCriteria<VeltaBex.CallHistory.CallHistoryEntry>(specificFields, properties.General) { DateTimeTo = toDate };
            return searchCriteria;
        }
        #endregion
    }
}
