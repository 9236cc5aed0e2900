using System.ComponentModel.Composition;
using System.Web.Mvc;

using VeltaBex.GUI;
using VeltaBex.GUI.User;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using EltaTor.Templates.EntityDetails;
using EltaTor;
using EltaTor.ExampleSolutions;
using EltaTor.BreadCrumbs;
using VeltaBex.GUI.Extension;
using System.Collections.Generic;
using VeltaBex.GUI.Abstract;

namespace ZenvoNo.GUI.User.NewUserControllers
{
	[Export(typeof(IBreadCrumbsController))]
	[ControllerExport(ControllerName)]
	class UserDetailsController : EntityDetailsController<UserConfig, IUserGUIService>, IBreadCrumbsController
	{
		public const string ControllerName = "UserDetails";

		public const string BreadCrumbsName = "Office user";

		protected override string ConfigControllerName
		{
			get { return "UserConfigGenerator"; }
		}

		protected override SolutionCategory ExampleSolutionCategory
		{
			get { return SolutionCategory.User; }
		}

		[BreadCrumbs("Install new user", "Office user: Install new", ParentOfParent = "Users")]
		public override ActionResult CreateNew()
		{
			return base.CreateNew();
		}

		[BreadCrumbs("Users", BreadCrumbsName)]
		public override ActionResult DetailsIndex(string id, string subMenu = null)
		{
			return base.DetailsIndex(id, subMenu);
		}

		protected override NewDetailsModel CreateModifyModel(string id)
		{
			var detailsIndex = base.CreateModifyModel(id);
			if (detailsIndex == null)
			{
				return null;
			}

			detailsIndex.LayoutProperties.StartPage = GetConfigureAction(id);

			// Position 2 places the devices list after the first two categories built by the base
			// model; it throws if the base supplies fewer than two.
			detailsIndex.Categories.Insert(2, CreateDevicesCategory(id));
			return detailsIndex;
		}

		protected override ManageModel CreateManageModel(string id)
		{
			var manageModel = base.CreateManageModel(id);
			var logIndex = -1;
			for (int i = 0; i < manageModel.Items.Count; i++)
			{
				DetailsPanelLinkItem item = manageModel.Items[i];
				if (item.Name == "Log")
				{
					logIndex = i;
					break;
				}
			}
			if (logIndex != -1)
			{
				// Only the first item named "Log" is removed; the manage model is returned
				// unchanged when none exists.
				manageModel.Items.RemoveAt(logIndex);
			}
			return manageModel;
		}

		protected DetailsCategory CreateDevicesCategory(string id)
		{
			ActivityModel model = new ActivityModel();

			var item = GuiService.Get(id);
			if (item == null)
			{
				// An unknown user still gets an empty Devices category, so the page layout stays
				// the same.
				return new DetailsCategory("EntityDetails/Activity", model) { Title = "Devices" };
			}

			// A null or empty device list skips the extension lookup and yields an empty category.
			if (item.Devices != null && item.Devices.Count != 0)
			{
				List<ExtensionInfo> userExtensions = GuiService.GetUserExtensions(item.Devices);

				foreach (var ext in userExtensions)
				{
					ActivityItem itemModel = new ActivityItem(ext.DisplayType);
					// Each device links to its own details page using the controller and action
					// the extension reports.
					itemModel.ActionLink = new ActionLink(ext.Name, ext.DetailsURL.Action, ext.DetailsURL.Controller, new {id = ext.Id});
					itemModel.LoadTarget = DetailsLoadTarget.Page;
					itemModel.Text = ext.Status;

					model.Items.Add(itemModel);
				}
			}
			return new DetailsCategory("EntityDetails/Activity", model) { Title = "Devices" };
		}

		protected override ActivityModel CreateActivityModel(string id)
		{
			ActivityModel model = new ActivityModel();

			ActivityItem status = new ActivityItem("Status");
			var item = GuiService.Get(id);
			// No null check here, unlike the devices and enable paths, so an unknown id throws.
			if (item.Enabled)
			{
				status.Name = "Enabled";
				status.Text = "Enabled";
				status.IconPath = "/Content/_images/EntityDetails/notification_done.png";
			}
			else
			{
				status.Name = "Disabled";
				status.Text = "Disabled";
				status.IconPath = "/Content/_images/EntityDetails/notification_error.png";
			}

			model.Items.Add(status);
			return model;
		}

		public override ActionResult Delete(string id)
		{
			// The built-in administrator can never be deleted; the request falls back to the index
			// page instead of failing.
			if (id == "admin")
			{
				return Index(null);
			}
			return base.Delete(id);
		}

		protected override void EnableDisable(string id, bool isEnabled)
		{
			var config = GuiService.Get(id);
			// An unknown id is ignored silently rather than reported.
			if (config == null)
			{
				return;
			}

			// Setting the state it already has is a no-op, so Modify runs only on a real change.
			if (config.Enabled && isEnabled)
			{
				return;
			}

			if (!config.Enabled && !isEnabled)
			{
				return;
			}

			config.Enabled = isEnabled;
			GuiService.Modify(config);
		}

		protected override string UninstallRedirectURL
		{
			get { return "/UserGrid/Index"; }
		}
	}
}
