/*
 * Serves the web pages for a phone dial plan: listing rules under a filter, opening an editor for
 * new or existing rules, and saving, reordering and deleting rules through a dial plan service.
 * The listing actions all go through GetRulesModel. It takes the filter from the argument or a
 * cookie, loads and wraps rules via GetFilteredRules, and writes the filter back to the cookie.
 * The editor actions build a RuleEditorModel from a RuleInfo, which is either a blank template
 * from GetRuleInfo or a rule fetched by ID; AddRule can prefill source and destination from
 * extension IDs. SaveRule converts posted form data back into a RuleInfo and answers with JSON.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Web;
using System.Web.Mvc;
using VeltaBex.Config;
using VeltaBex.Config.DialPlan;
using VeltaBex.Config.DialPlan.Conditions;
using VeltaBex.GUI;
using VeltaBex.GUI.Dialplan;
using VeltaBex.GUI.Extension;
using EltaTor;
using EltaTor.BreadCrumbs;

namespace ZenvoNo.GUI.DialPlan
{
	[ControllerExport("Dialplan")]
	[Export(typeof(IBreadCrumbsController))]
	public class DialplanController : BaseController, IBreadCrumbsController
	{
        private const string CookieName = "phone_system_dialplan_filter";
        protected const string ControllerName = "Dialplan";

        /// <summary>
        /// Both service clients are created once per controller instance in the constructor and
        /// shared by every action.
        /// </summary>
        private IDialplanService dialPlanService;
        private IPBXGUIService pbxGUIService;

        public DialplanController()
        {
            this.dialPlanService = CreateWCFService<IDialplanService>();
            this.pbxGUIService = CreateWCFService<IPBXGUIService>();
        }

        [BreadCrumbsAttribute("Home","Dial plan","/DialPlan/Index")]
        public ActionResult Index(RuleFilterType? type, string extId = null)
        {
            // An "id" query string value overrides the extId argument, so a request carrying ?id=
            // opens the per-extension view.
            var qs = this.Request.QueryString["id"];

            if (qs != null)
            {
                extId = qs;
            }

            DialplanModel viewModel = this.GetRulesModel(type, extId);
            return View(DialplanViewConfig.BaseDir + "Index.cshtml", viewModel);
        }

        public ActionResult HomeColumn(RuleFilterType? type)
        {
            DialplanModel viewModel = this.GetRulesModel(type);
            // The home column reuses the normal list model but switches off management, shows edit
            // buttons and asks for short filter names.
            viewModel.IsManageEnabled = false;
            viewModel.DisplayEditButton = true;
            viewModel.RuleFilterModel.ShortFilterNames = true;
            return View(DialplanViewConfig.BaseDir + "Home/Index.cshtml", viewModel);
        }

        private DialplanModel GetRulesModel(RuleFilterType? type, string extensionID = null, List<RuleInfo> rules = null)
        {
            // An explicit type wins over the cookie. Because the filter is saved back at the end,
            // the last filter used becomes the default for the next request that passes no type.
            var filter = type ?? RuleFilterCookieHelper.GetFilterPreferencesFromCookie(this.Request, this.Response);
            var viewModel = new DialplanModel();

            var model = this.GetFilteredRules(filter, extensionID, rules);

            viewModel.SetRules(model);
            viewModel.RuleFilterModel.SelectedFilter = filter;
            viewModel.RuleFilterModel.OnChangeAction = "DialplanTable.filterList(this.value)";
            viewModel.IsManageEnabled = true;
            viewModel.ExtensionID = extensionID;

            // A non-empty extension ID turns the list into an extension view: the title names the
            // extension, management is turned off and edit buttons are shown.
            if (!string.IsNullOrEmpty(extensionID))
            {
                viewModel.TableTitle = "Dial plan for " + extensionID;
                viewModel.IsManageEnabled = false;
                viewModel.IsExtensionView = true;
                viewModel.DisplayEditButton = true;
            }

            RuleFilterCookieHelper.SaveFilterPreferencesToCookie(filter, this.Response);
            return viewModel;
        }

        public ActionResult FilterList(RuleFilterType type, string extID)
        {
			// Renders only the table view for the chosen filter and extension; GetRulesModel also
			// stores this filter in the cookie.
			var viewModel = this.GetRulesModel(type, extID);
			return View(DialplanViewConfig.BaseDir + "Table.cshtml", viewModel);
		}

        public ActionResult FilterHomeList(RuleFilterType type)
        {
            var viewModel = this.GetRulesModel(type);
            return View(DialplanViewConfig.BaseDir + "Home/Body.cshtml", viewModel);
        }
        

		private List<VMDialplanRule> GetFilteredRules(RuleFilterType filterType, string extensionID = null, List<RuleInfo> rules = null)
		{
			// When the caller passes rules, no service call is made. Otherwise all rules are
			// fetched, or only the extension's rules, a call that also takes the filter.
			if (rules == null)
			{
                if (string.IsNullOrEmpty(extensionID))
                {
					rules = this.dialPlanService.GetRules();
                }
                else
                {
					rules = this.dialPlanService.GetRulesForExtension(extensionID, filterType);
				}
			}

			var routeState = filterType.GetRouteState();
			var result = new List<VMDialplanRule>();
			// Every rule is returned, hidden ones included, but only visible rules advance the
			// counter. For example, visible, hidden, visible rules get RowIndex 1, 2 and 2, so a
			// hidden rule carries the number of the next visible row.
			int rowIndex = 1;

			foreach (RuleInfo ruleInfo in rules)
			{
				var vm = new VMDialplanRule(this.pbxGUIService, ruleInfo, true);
                vm.Visible = ruleInfo.IsRuleVisible(filterType, routeState);
                vm.RowIndex = rowIndex;

                if (vm.Visible)
                {
					rowIndex++;
                }

				result.Add(vm);
			}

			return result;
		}

		[BreadCrumbsAttribute("Dial plan","Add dial plan rule","/DialPlan/AddRule")]
        public ActionResult AddRule(RuleFilterType? type, string extId = null, string destId = null)
		{
			// The cookie filter is the default and a given type overrides it; unlike
			// GetRulesModel, this action does not write the cookie back.
			var filter = RuleFilterCookieHelper.GetFilterPreferencesFromCookie(this.Request, this.Response);

			if (type.HasValue)
			{
				filter = type.Value;
			}

			var ruleInfo = this.GetRuleInfo(filter);
			var model = RuleEditorModel.FromRuleInfo(ruleInfo,pbxGUIService);
			model.FilterType = filter;
            this.SetExtensionProperties(model, extId, destId);
            
			return View(DialplanViewConfig.BaseDir + "RuleEditor/Index.cshtml", model);
		}

        /// <summary>
        /// Handles destId first: an outside line becomes the destination outside line, and any
        /// other extension becomes the destination extension along with its type. The handling of
        /// extId depends on model.FilterType, so FilterType must be set before this is called. An
        /// ID for which no extension info is found is ignored.
        /// </summary>
        private void SetExtensionProperties(RuleEditorModel model, string extId, string destId)
        {
            //Setting outbound external destination
            if (destId != null)
            {
                var ext = this.pbxGUIService.GetExtensionInfo(destId);

                if (ext != null)
                {
                    if (ext.ExtensionType == EltaTor.ExtensionType.OutsideLine)
                    {
                        model.DestinationType = DestinationType.OutsideLine;
                        model.Destination_SpecificOutsideLine = destId;
                    }
                    else
                    {
                        model.DestinationType = DestinationType.Extension;
                        model.Destination_SpecificExtension = destId;
                        model.Destination_SpecificExtensionType = ext.Type;
                    }
                }
            }

            if (string.IsNullOrEmpty(extId))
            {
                return;
            }

            var extInfo = this.pbxGUIService.GetExtensionInfo(extId);

            if (extInfo == null)
            {
                return;
            }

            //Set destination extension
            if (model.FilterType == RuleFilterType.MyPhoneApp)
            {
                // For the MyPhoneApp filter the extension is not placed in source or destination;
                // it is added as a condition that the called number equals extId.
                var condition = new RuleEditorSelectModel()
                {
                    Match         = "Called",
                    Operator      = ConditionOperator.Equals.ToString(),
                    Parameter     = extId,                    
                };

                model.Conditions.Add(condition);
            }
            else if (model.FilterType == RuleFilterType.OutboundCalls)
            {
                // For outbound rules an extension becomes the source, while an outside line
                // becomes the destination and replaces any outside line set from destId above.
                if (extInfo.ExtensionType == EltaTor.ExtensionType.Extension)
                {
                    model.Source_SpecificExtensionType = extInfo.Type;
                    model.Source_SpecificExtension = extId;
                    model.SourceType = SourceType.Extension;
                }

                if (extInfo.ExtensionType == EltaTor.ExtensionType.OutsideLine)
                {
                    model.DestinationType = DestinationType.OutsideLine;
                    model.Destination_SpecificOutsideLine = extId;
                }
            }
            //Set source extension
            else if (model.FilterType == RuleFilterType.InboundCalls)
            {
                // For inbound rules the roles flip: an extension becomes the destination and an
                // outside line becomes the source.
                if (extInfo.ExtensionType == EltaTor.ExtensionType.Extension)
                {
                    model.DestinationType = DestinationType.Extension;
                    model.Destination_SpecificExtension = extId;
                    model.Destination_SpecificExtensionType = extInfo.Type;
                }

                if (extInfo.ExtensionType == EltaTor.ExtensionType.OutsideLine)
                {
                    model.SourceType = SourceType.OutsideLine;
                    model.Source_SpecificOutsideLine = extId;
                }
            }
        }

		public ActionResult EditRule(string id)
		{
			var rule = this.dialPlanService.GetRule(id);

			if (rule == null)
			{
				// A rule ID that is not found opens a blank inbound-call editor instead of an
				// error page.
				return AddRule(RuleFilterType.InboundCalls);
			}

			// The filter is derived from the stored rule itself, not from the cookie, so the
			// editor matches the rule's kind.
			var filter = RuleFilterTypeEx.FromRule(rule);
			var model = RuleEditorModel.FromRuleInfo(rule, this.pbxGUIService);
			model.FilterType = filter;

			return View(DialplanViewConfig.BaseDir + "RuleEditor/Index.cshtml", model);
		}
		
		public ActionResult EditRuleRow(string ruleID)
		{
			var rule = this.dialPlanService.GetRule(ruleID);

			if (rule == null)
			{
				// The inline row editor has no fallback form, so a missing rule sends the user
				// back to the list.
				return this.Redirect("/Dialplan/Index");
			}

			var model = RuleEditorModel.FromRuleInfo(rule, this.pbxGUIService);
			model.InlineEdit = true;

			return View(DialplanViewConfig.BaseDir + "RuleEditor/Row.cshtml", model);
		}

		public ActionResult GetEditorTable(RuleFilterType type)
		{
			var ruleInfo = this.GetRuleInfo(type);
			var model = RuleEditorModel.FromRuleInfo(ruleInfo, this.pbxGUIService);
			// Returns a fresh template table as a partial view for the given filter type.
			model.FilterType = type;

			return this.PartialView(DialplanViewConfig.BaseDir + "RuleEditor/Table.cshtml", model);
		}

		/// <summary>
		/// Builds an unsaved template rule for a filter type. Route state and scope come from the
		/// type, and the source and destination kinds come from the switch. Types the switch does
		/// not name keep AnyExtension and Any.
		/// </summary>
		private RuleInfo GetRuleInfo(RuleFilterType type)
		{
			var routeState = type.GetRouteState();
			var scope = type.GetScope();

			var sourceType = SourceType.AnyExtension;
			var destinationType = DestinationType.Any;

			switch (type)
			{
				case RuleFilterType.InboundCalls:
					sourceType = SourceType.AnyOutsideLine;
					break;
				case RuleFilterType.OutboundCalls:
					sourceType = SourceType.AnyExtension;
					break;
				case RuleFilterType.General:
					sourceType = SourceType.Any;
					break;
				case RuleFilterType.MyPhoneApp:
					sourceType = SourceType.AnyExtension;
					destinationType = DestinationType.MyPhoneApp;
					break;
			}

			var ruleInfo = new RuleInfo()
			{
				Destination = new RuleDestination(destinationType, null, 90),
				Source      = new RuleSource(sourceType, null),
				RouteState  = routeState,
				Scope       = scope
			};

			return ruleInfo;
		}

		[HttpPost]
		public ActionResult SaveRule(RuleEditorModel model, ExtensionSelectionModel sourceExtensions, ExtensionSelectionModel destinationExtensions, List<string> conditions, List<string> modifiers)
		{
			// The extension pickers are bound as separate parameters and copied onto the model
			// before it is converted.
			model.Source_SpecificExtensionType = sourceExtensions.SelectedExtensionType;
			model.Source_SpecificExtension     = sourceExtensions.SelectedExtension;

			model.Destination_SpecificExtensionType = destinationExtensions.SelectedExtensionType;
			model.Destination_SpecificExtension     = destinationExtensions.SelectedExtension;

			// The lists are null when no condition or modifier fields were posted; they are
			// replaced with empty lists so that ToRuleInfo gets non-null input.
			if (conditions == null)
			{
				conditions = new List<string>();
			}

			if (modifiers == null)
			{
				modifiers = new List<string>();
			}

            // The enabled checkbox appears in the form only when it is ticked, so its presence
            // alone means enabled.
            model.RuleEnabled = Request.Form["RuleEnabled"] != null;

			// An empty ID marks a new rule, which goes to AddRule; any other ID goes to
			// ModifyRule.
			bool isAdding = string.IsNullOrEmpty(model.ID);

			var ruleInfo = model.ToRuleInfo(conditions, modifiers);
			var errors = model.Validate();

			// On validation errors nothing is sent to the service; the JSON carries
			// ValidationError and the list of errors.
			if (errors.Count > 0)
			{
				return new JsonResult() { Data = new { Error = RuleSaveResult.ValidationError, ValidationErrors = errors } };
			}

			if (isAdding)
			{
				bool addRuleResult = this.dialPlanService.AddRule(ruleInfo);

				// A false result from the service is reported as RuleSaveResult.Error; otherwise
				// the JSON carries RuleSaveResult.OK.
				if (!addRuleResult)
				{
					return new JsonResult() { Data = new { Error = RuleSaveResult.Error } };
				}

				return new JsonResult() { Data = new { Error = RuleSaveResult.OK } };
			}
			else
			{
				var modifyResult = this.dialPlanService.ModifyRule(ruleInfo);

				if (!modifyResult)
				{
					return new JsonResult() { Data = new { Error = RuleSaveResult.Error } };
				}

				return new JsonResult() { Data = new { Error = RuleSaveResult.OK } };
			}
		}

        [HttpPost]
        public string SaveDialPlanOrder(List<string> ruleIDs)
        {
            // The whole ordered list of rule IDs goes to the service in one call, and the reply is
            // plain text, not JSON.
            bool result = this.dialPlanService.SaveWholeDialplanConfig(ruleIDs);

            if (!result)
            {
                return "Failed to save routing rules.";
            }

            return "Routing rules has been successfully saved.";
        }

        [HttpPost]
        public ActionResult DeleteRules(List<string> ruleIDs)
        {
			// A null list means no IDs were posted, and the action returns an empty AjaxResult
			// without calling the service.
			if (ruleIDs == null)
			{
				return new AjaxResult(string.Empty, false);
			}

            for (int i = 0; i != ruleIDs.Count; i++)
            {
                this.dialPlanService.RemoveRules(ruleIDs);
            }

			return new AjaxResult(string.Empty, false);
        }

		[HttpPost]
		public ActionResult DeleteRule(string ruleID)
		{
			// On success the AjaxResult carries the rule ID with its flag false; on failure it
			// carries a message naming the rule with its flag true.
			bool result = this.dialPlanService.RemoveRule(ruleID);

			if (result)
			{
				return new AjaxResult(ruleID, false);
			}

			return new AjaxResult("Could not delete rule '" + ruleID + "'.", true);
		}
    }
}
