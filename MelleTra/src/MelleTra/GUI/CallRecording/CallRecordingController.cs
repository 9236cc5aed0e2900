/*
 * Backs the recording rules grid. It asks the GUI service for one page of configs, turns each into
 * a CallRecordingGridItem whose property names the column keys refer to, and hands bulk deletes
 * straight back to the service. Both the new-rule link and each row's Configure link open
 * CallRecordingConfigGenerator: the new-rule link passes no id and each row link passes that
 * rule's id. One service instance is created in the constructor and shared by the page, update and
 * delete callbacks. The class is also exported as IBreadCrumbsController, and Index carries the
 * breadcrumb trail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using VeltaBex.Config.CallRecording;
using EltaTor;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.CategoryList;
using EltaTor.Templates.Details;
using EltaTor.Templates.Grid;

namespace MelleTra.GUI.CallRecording
{
	/// <summary>
	/// Grid listing all recording rules, with create, configure and bulk delete actions.
	/// </summary>
	[ControllerExport(CONTROLLER_NAME)]
	[Export(typeof(IBreadCrumbsController))]
	class CallRecordingController : GridController, IBreadCrumbsController
	{
		public const string CONTROLLER_NAME = "CallRecording";

        /// <summary>
        /// Set once in the constructor and read-only afterwards, so every grid callback on this
        /// instance talks to the same service.
        /// </summary>
        private readonly ICallRecordingGUIService guiService;

        public CallRecordingController() : base()
		{
			guiService = CreateWCFService<ICallRecordingGUIService>();
		}

		/// <summary>
		/// The override adds the breadcrumb attribute and otherwise defers to the base Index with
		/// the same filters.
		/// </summary>
		[BreadCrumbs("Home", "Call recording", "/CallRecording/Index")]
		public override System.Web.Mvc.ActionResult Index(GridFilterProperties filters = null)
		{
			return base.Index(filters);
		}

		protected override GridPageModelData CreatePageModel(string gridId)
		{
			// The install link opens the config generator with no id, which starts a new rule.
			return new GridPageModelData()
			{
                InstallURL = new ActionLink("New recording rule", "Index", "CallRecordingConfigGenerator", null),
	            AjaxNavigation = true
			};
		}
		/// <summary>
		/// Each column key names a grid item property. RecordingPath and ID are filled on every
		/// item but have no column of their own here.
		/// </summary>
		protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
		{
			var gridItemDefinitions = new List<IGridColumnDefinition>();

		    gridItemDefinitions.Add(new TextGridColumn("Profile Name", "ProfileName") { Width = 200 });
		    gridItemDefinitions.Add(new TextGridColumn("Recording condition", "RecordingCondition") { Width = 300 });
            gridItemDefinitions.Add(new TextGridColumn("Format", "RecordingFormat") { Width = 80 });
		    // Column keys must match the CallRecordingGridItem property names.
		    gridItemDefinitions.Add(new TextGridColumn("Enabled", "Enabled") { Width = 100 });
		    // The link value is built per row in OnUpdateItems, carrying that rule's id to the
		    // generator.
		    gridItemDefinitions.Add(new LinkGridColumn("Configure", "ConfigLink"));
			return gridItemDefinitions;
		}
		/// <summary>
		/// Returns the same fixed look whatever filters are passed in.
		/// </summary>
		protected override GridDisplayProperties CreateDisplayProperties(GridFilterProperties filters)
		{
			return new GridDisplayProperties()
			{
				CanCheckItems = true,
				ShowRowNumbers = true,
				GridColor = CategoryColor.Red,
				HeaderText = "Define recording rules",
				GridImage = "/DllResources/ZenvoNo/GUI/Content/header_callrecording_icon.png",
				GridImageMargin = "-4px 8px 0px 0px"
			};
		}
		/// <summary>
		/// Paging and sorting are done by the service; rowCount is the total across all pages, not
		/// the number of items returned here.
		/// </summary>
		protected override List<IGridControlItem> OnUpdateItems(string gridId, GridFilterProperties gridProperties, out int rowCount)
		{
            // On the service side, sorting is always by ProfileName, and only the direction comes
            // from the filter.
            var result = guiService.GetPage(gridProperties);
            // With 25 rules and 10 shown per page, rowCount is 25 while Items holds at most 10.
            rowCount = result.RowCount;
            var gridItems = new List<IGridControlItem>();

            foreach (var callRecordingConfig in result.Items)
            {
                // RecordingCondition is computed text, while the other fields are copied as they
                // are from the config.
                var gridItem = new CallRecordingGridItem()
                {
                    ID = callRecordingConfig.ID,
                    ProfileName = callRecordingConfig.ProfileName,
                    RecordingFormat = callRecordingConfig.RecordingFormat,
                    RecordingPath = callRecordingConfig.RecordingPath,
                    ConfigLink = new ActionLink("Configure", "Index", "CallRecordingConfigGenerator", new { id = callRecordingConfig.ID }),
                    RecordingCondition = GetConditionString(callRecordingConfig),
                    Enabled = callRecordingConfig.Enabled,
                };

                gridItems.Add(gridItem);
            }
             return gridItems;
		}

        /// <summary>
        /// Builds a short text summary of the rule condition for the grid; a mode not listed here
        /// is shown as "Not set".
        /// </summary>
        private string GetConditionString(CallRecordingConfig config)
	    {
	        // An ExtensionRange rule with RangeMin 100 and RangeMax 199 reads "Range: 100 - 199".
	        // A null CallerID or DialedNumber concatenates as empty, leaving just the label.
	        switch (config.RecordingMode)
	        {
                case RecordingModeType.Any:
	                return "Any";
                case RecordingModeType.AnyExtension:
	                return "Any extension";
                case RecordingModeType.AnyOutsideLine:
	                return "Any outside line";
                case RecordingModeType.CallerID:
                    return "Caller ID: " + config.CallerID;
                case RecordingModeType.DialedNumber:
                    return "Dialed number: " + config.DialedNumber;
                case RecordingModeType.ExtensionRange:
	                return String.Format("Range: {0} - {1}", config.RangeMin, config.RangeMax);
	            case RecordingModeType.SpecificExtension:
	                return "Specific extension: " + config.SpecificExtensionID;
	            case RecordingModeType.SpecificOutsideLine:
	                return "Specific outside line: " + config.SpecificOutsideLineID;
	            default:
	                return "Not set";
	        }
	    }

		/// <summary>
		/// isRemoveRules is ignored; the selected ids are always removed.
		/// </summary>
		protected override void OnDeleteItems(GridFilterProperties gridProperties, string[] ids, bool isRemoveRules)
		{
		    // The selected ids go to the service unchanged; no check or lookup is done here.
		    guiService.RemoveMultiple(ids);
		}
	}
}
