/*
 * Details page exported as "SystemStatus". The overrides supply its title, icon, information text
 * and example-solution category. CreateModel puts these into a NewDetailsModel with three
 * categories: a title, a "Status" manage panel linking to two ProcessStatus actions, and an
 * information section.
 */
using EltaTor;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details;
using EltaTor.Templates.EntityDetails;
using VeltaBex.GUI;
using EltaTor.Templates.Details.Items;
using EltaTor.Helpers;

namespace IxvaVia
{
    [ControllerExport("SystemStatus")]
	internal class SystemStatusDetailsController : DetailsController
	{
		public const string ControllerName = "SystemStatus";

		#region Overrides

		protected override string ConfigControllerName
		{
			get { return "ProcessStatus"; }
		}

		protected override string MainTitle
		{
			get { return "System status"; }
		}

		protected override string InformationText
		{
			get { return "These options can help you monitor the current status of the PBX and the computer running Ozeki Phone System XE. These detailed informations include the current CPU and memory consumption of the PBX, the installed windows version, the current network setup, the windows task list and used ports."; }
		}

		protected override SolutionCategory ExampleSolutionCategory
		{
			get { return SolutionCategory.SystemStatus; }
		}

		protected override string BasicImage
		{
			get { return "DllResources/ZenvoNo/GUI/Content/configure_icon.png"; }
		}

		protected override string GetLoggerName(string id)
		{
			// Returns an empty name whatever id is passed.
			return string.Empty;
		}

		#endregion

		protected override NewDetailsModel CreateModel()
		{

			const string detailsKey = "systemstatus";
			const string detailsTitle = "System Status";

			var configureUrl = GetConfigureAction(null);
			var controllerName = ControllerNameHelper.GetContextControllerName(ControllerContext);
			// The layout is keyed "systemstatus" and carries the configure URL and the controller
			// name read from the current request context.
			var detailsProperties = new DetailsLayoutProperties(detailsKey, detailsTitle, configureUrl, controllerName);
			var model = new NewDetailsModel(detailsProperties);

			var title = new DetailsTitleModel
			{
				MainTitle = MainTitle,
				Image = BasicImage
			};
			// Categories are added as title, then the Status panel, then the information category
			// from CreateInformation.
			model.Categories.Add(new DetailsCategory("EntityDetails/Title", title));

			var statusSettings = new ManageModel();
            // Each link names an action on the ProcessStatus controller: "PBX Status" goes to
            // Index and "System Preferences" goes to GetPreferences. Both links use the same
            // configure icon.
            statusSettings.Items.Add(new DetailsPanelLinkItem { Name = "ProcessStatus", ActionLink = new EltaTor.ActionLink("PBX Status", "Index", "ProcessStatus"), Image = "/Content/_images/EntityDetails/configure.png", });
            statusSettings.Items.Add(new DetailsPanelLinkItem { Name = "SystemPreferences", Image = "/Content/_images/EntityDetails/configure.png", ActionLink = new EltaTor.ActionLink("System Preferences", "GetPreferences", "ProcessStatus") });
            // Unlike the title category, this one passes an explicit "Status" name before its view
            // path.
            model.Categories.Add(new DetailsCategory("Status", "EntityDetails/Manage", statusSettings));

			model.Categories.Add(CreateInformation());

			return model;
        }
	}
}
