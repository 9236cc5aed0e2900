/*
 * Builds the system preferences landing page as a details model. The model has a title block, a
 * Configure panel with four links to other controllers' Index actions, and then the
 * example-solution and information categories supplied by the base class. The overridden
 * properties supply the title, image, information text and the controller name used by the first
 * link.
 */
using VeltaBex.GUI;
using EltaTor;
using EltaTor.ExampleSolutions;
using EltaTor.Helpers;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using EltaTor.Templates.EntityDetails;

namespace ZenvoNo.GUI.General
{
	[ControllerExport(ControllerName)]
	internal class PreferencesBarController : DetailsController
	{
		/// <summary>
		/// Value under which the attribute above exports this controller.
		/// </summary>
		public const string ControllerName = "PreferencesBar";

		protected override string ConfigControllerName
		{
			get { return "PreferencesConfigGenerator"; }
		}

		protected override string MainTitle
		{
			get { return "System preferences"; }
		}

		/// <summary>
		/// Shown in the information category, and the text contains an HTML link.
		/// </summary>
		private const string Information =
			"These settings define the basic behavior of Ozeki Phone System XE, allowing you to customize the PBX the way it fits your needs best. You can also configure features here such as time profiles or system notifications. Please follow our guides at <a href='http://www.phonesystem.example' target='_blank'><b>www.phonesystem.example</b></a> on how to enable these features.";

		protected override string InformationText
		{
			get { return Information; }
		}

		protected override SolutionCategory ExampleSolutionCategory
		{
			get { return SolutionCategory.Preferences; }
		}

		protected override string BasicImage
		{
			get { return "DllResources/ZenvoNo/GUI/Content/configure_icon.png"; }
		}

		/// <summary>
		/// Categories are added in a fixed sequence: title, Configure panel, example solutions,
		/// information.
		/// </summary>
		protected override NewDetailsModel CreateModel()
		{
			const string id = "preferences";
			const string categoryTitle = "Preferences";
			// The layout posts to the URL that GetConfigureAction returns for a null id.
			var postURL = GetConfigureAction(null);

			// The layout is tied to the controller name taken from the current request context.
			var contextControllerName = ControllerNameHelper.GetContextControllerName(ControllerContext);
			var layOutProperties = new DetailsLayoutProperties(id, categoryTitle, postURL, contextControllerName);
			var data = new NewDetailsModel(layOutProperties);

			var titlCategory = new DetailsTitleModel()
			{
				MainTitle = MainTitle,
				Image = BasicImage
			};
			data.Categories.Add(new DetailsCategory("EntityDetails/Title", titlCategory));

			var manageModel = new ManageModel();
			// In each item, Name identifies the link, and the first ActionLink argument is the
			// text shown on the Index link of the target controller.
			manageModel.Items.Add(new DetailsPanelLinkItem()
			{
				Name = "General",
				Image = "/Content/_images/EntityDetails/configure.png",
				ActionLink = new ActionLink("General", "Index", ConfigControllerName, null),
			});

			manageModel.Items.Add(new DetailsPanelLinkItem()
			{
				Name = "CompanyInformation",
				Image = "DllResources/ZenvoNo/GUI/Content/access_profile_icon.png",

				ActionLink = new ActionLink("Company information", "Index", "UserDetailsConfigGenerator", null),
			});


			manageModel.Items.Add(new DetailsPanelLinkItem()
			{
				Name = "SystemNotifications",
				Image = "/Content/_images/EntityDetails/notification_icon_16x16.png",

				ActionLink = new ActionLink("System notifications", "Index", "SystemNotificationsList", null),
			});

			manageModel.Items.Add(new DetailsPanelLinkItem()
			{
				Name = "TimeProfiles",
				Image = "/Content/_images/EntityDetails/time_profile_icon.png",

				ActionLink = new ActionLink("Time Profiles", "Index", "TimeProfiles", null),
			});
			// The Configure category wraps the four links and is rendered with the
			// EntityDetails/Manage template.
			data.Categories.Add(new DetailsCategory("Configure", "EntityDetails/Manage", manageModel));

			data.Categories.Add(CreateExampleSolutions(null));

			data.Categories.Add(CreateInformation(null));

			return data;
		}

		protected override string GetLoggerName(string id)
		{
			// The same empty name is returned for every id.
			return "";
		}
	}
}
