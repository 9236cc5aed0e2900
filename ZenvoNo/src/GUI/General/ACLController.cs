/*
 * Serves the grid page that lists access profiles and the form for creating or editing one
 * profile. OnUpdateItems turns every config from the ACL service into a row with a Configure link
 * back to GetConfig. GetConfig falls back to CreateNew when the id is empty or the profile cannot
 * be loaded. Both form actions fill the same view with a name-to-ID map of all profiles and a
 * provider map built by GetAddressbookProvidersByAcl. Saving, deleting and bulk user assignment go
 * straight to the ACL service held in a field.
 */
using VeltaBex.Addressbook;
using VeltaBex.Config.ACL;
using VeltaBex.Helpers;
using VeltaBex.GUI.ACL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using EltaTor;
using EltaTor.Templates.Grid;

namespace ZenvoNo.GUI.General
{
    /// <summary>
    /// Grid page for user access profiles, registered under the route name "ACL". Most service failures
    /// are swallowed: actions return an empty or fallback result instead of an error page.
    /// </summary>
    [ControllerExport("ACL")]
	internal class ACLController : GridController
	{
		/// <summary>
		/// Passed to GetProviders to choose which address book providers are listed for a profile.
		/// </summary>
		private const string SettingsServiceUuid = "A48E64A2-CD69-4D31-B5CA-D8345FF7E5D3";
		/// <summary>
		/// Provider ID that GetAddressbookProvidersByAcl adds to the map when the service did not
		/// return a provider with this ID.
		/// </summary>
		private const string XmppContactsProviderId = "87A82EF1-711D-41E5-837B-5715EBC80C3D";

		/// <summary>
		/// Both services are created once per controller instance in the constructor and are used
		/// by the save, delete, grid and provider methods.
		/// </summary>
		private readonly IACLService aclService;
		private readonly IAddressbookGUIService addressbookGuiService;

		public ACLController()
		{
			aclService = CreateWCFService<IACLService>();
			addressbookGuiService = CreateWCFService<IAddressbookGUIService>();
		}

		public ActionResult CreateNew()
        {

            try
            {
				var service = CreateWCFService<IACLService>();
				var detailsConfig = new ACLConfig();
				var data = new ACLConfigModel(detailsConfig);

				var allconfig = service.GetAllConfig();
				foreach (var config in allconfig)
				{
					data.AccessControlProfiles.Add(config.ProfileName, config.ID);
				}

				// IsInstall true marks the form as a new profile, and IsInUse false means the new
				// profile is not reported as used.
				data.IsInUse = false;
				data.IsInstall = true;	
				// This looks up the blank config's ID, and when the service finds no profile for
				// it, every provider is marked as not allowed.
				data.AddressbookProviders = GetAddressbookProvidersByAcl(data.ID);

                    return View("~/GUI/Views/ConfigureACL.cshtml", data);
            }
            catch (Exception)
            {
            }

            // Reached only when a call in the try block throws, so the caller gets an empty
            // response instead of the form.
            return new EmptyResult();
        }

        public ActionResult GetConfig(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                // An empty or null id means the request is for a new profile.
                return CreateNew();
            }
            
			try
            {
				var service = CreateWCFService<IACLService>();
				var detailsConfig = service.Get(id);

                if (detailsConfig != null)
                {
					var data = new ACLConfigModel(detailsConfig);
					var configProfiles = service.GetAllConfig();
					foreach (var config in configProfiles)
					{
						data.AccessControlProfiles.Add(config.ProfileName, config.ID);
					}
				    // An existing profile reports its real usage, and IsInstall false marks the
				    // form as an edit.
				    data.IsInUse = service.IsConfigUsed(id);
                    data.IsInstall = false;
				    data.AccessControlProfileUsers = service.GetUsersWithAccessProfiles();
					data.AddressbookProviders = GetAddressbookProvidersByAcl(id);
                    return View("~/GUI/Views/ConfigureACL.cshtml", data);
                }
            }
            catch (Exception)
            {
            }

            // Reached when Get returns null or any call throws, so an unknown id such as "x" opens
            // the blank new-profile form.
            return CreateNew();
        }

		/// <summary>
		/// Saves by upsert: the ID is looked up first, and the config is added when no profile has
		/// it, otherwise modified. Null input is ignored and errors are passed on to the caller.
		/// </summary>
		public void ReceiveConfig(ACLConfig config)
		{
			if (config == null)
				return;

			try
			{
				var detailsConfig = aclService.Get(config.ID);

				//Add new or modify existing configuration
				if (detailsConfig == null)
				{
					aclService.Add(config);
				}
				else
				{
					aclService.Modify(config);
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// The replacementId is passed on to the service unchanged, and service errors are caught
		/// here, so a failed delete still returns normally.
		/// </summary>
		public void DeleteConfig(string configId, string replacementId)
		{
			try
			{
				aclService.DeleteConfigById(configId, replacementId);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Unlike DeleteConfig, exceptions from the bulk update reach the caller.
		/// </summary>
		public void ReceiveAddedUserConfigs(string configId, string[] profileIds)
		{
			try
			{
				aclService.MassModifyUserConfigs(configId, profileIds);
			}
			catch (Exception)
			{
				throw;
			}
		}

		protected override GridPageModelData CreatePageModel(string gridId)
		{
			// The Add profile link calls GetConfig without an id, which leads to CreateNew.
			var data = new GridPageModelData()
			{
				InstallURL = new ActionLink("Add profile", "GetConfig", "ACL", null),
				AjaxNavigation = true
			};

			return data;
		}

		protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
		{
			// The second argument of each column names the row property that the column reads.
			var columnDefinitions = new List<IGridColumnDefinition>
			                            	{
			                            		new TextGridColumn("Profile Name", "ProfileName")
			                            			{Width = 360},
			                            		new TextGridColumn("GUI Access", "AllowAccessToGUI"),
			                            		new TextGridColumn("API Configuration Access", "ConfigureThroughAPI"),
			                            		new TextGridColumn("Call Control", "AllowCallControl"),
			                            		new LinkGridColumn("Configure", "ConfigLink")
			                            	};

			return columnDefinitions;
		}

		protected override GridDisplayProperties CreateDisplayProperties(GridFilterProperties filters)
		{
			var data = new GridDisplayProperties
			               	{
			               		CanCheckItems = false, 
								ShowRowNumbers = true, 
								GridColor = EltaTor.Templates.CategoryList.CategoryColor.Red,
			               		HeaderText = "User access profiles",
			               		GridImage = "/DllResources/ZenvoNo/GUI/Content/header_user_icon.png",
			               		GridImageMargin = "-6px 10px 0px 0px"
			               	};
			return data;
		}

	    protected override List<IGridControlItem> OnUpdateItems(string gridId, GridFilterProperties gridProperties, out int rowCount)
		{
			try
			{
                var controlItems = GetGridControlItemsFromProfiles(aclService.GetAllConfig(), gridId);

				// The count is the full number of profiles, because gridProperties is not applied
				// to the list.
				rowCount = controlItems.Count;

                return controlItems;
			}
			catch (Exception)
			{
				// On any failure the grid gets a null item list and a row count of zero.
				rowCount = 0;
				return null;
			}
        }
        protected override GridControl CreateControlModel(GridFilterProperties filters, string controlID)
        {
            var data = base.CreateControlModel(filters, controlID);

            // Adds the page script to the control model that the base class built.
            data.JavascriptSources.Add("/DllResources/ZenvoNo/GUI/Scripts/ACLScript.js");

            return data;
        }

        protected override void OnDeleteItems(GridFilterProperties gridProperties, string[] ids, bool isRemoveRules)
		{
			foreach (var id in ids)
			{
				// Each selected row is deleted with a null replacement ID, and exceptions are not
				// caught here.
				aclService.DeleteConfigById(id, null);
			}
        }

        private List<IGridControlItem> GetGridControlItemsFromProfiles(IEnumerable<ACLConfig> configProfiles, string gridId)
        {
            // Each row gets a Configure link carrying its profile ID, and IsInUse needs one
            // service call per profile, so ten profiles make ten extra calls.
            return configProfiles.Select(profile => new ACLConfigModel(profile, new ActionLink("Configure", "GetConfig", "ACL", new { id = profile.ID }), null, null, null) { IsInUse = aclService.IsConfigUsed(profile.ID) }).Cast<IGridControlItem>().ToList();
        }

		private Dictionary<AddressbookProviderInfo,bool> GetAddressbookProvidersByAcl(string id)
		{
			var addressbookProviderInfos = addressbookGuiService.GetProviders(SettingsServiceUuid);
			var detailsConfig = aclService.Get(id);
			var @return = new Dictionary<AddressbookProviderInfo, bool>();

			if (addressbookProviderInfos == null)
				return @return;

			foreach (var info in addressbookProviderInfos)
			{
				// For example, with providers A and B returned and a profile that allows only B,
				// the map becomes {A: false, B: true}.
				@return.Add(info, detailsConfig != null  && detailsConfig.AllowedAddressbookProviderIds.Contains(info.Id));
			}

			// The fixed provider is added only when the service returned a non-null list that
			// lacks it; the early return above skips this step.
			if (!@return.Any(p => p.Key.Id == XmppContactsProviderId))
			{
				@return.Add(new AddressbookProviderInfo(
					XmppContactsProviderId,
					"OPS SDK Provider", 
					AddressbookProviderType.NonEditable),
					detailsConfig != null && detailsConfig.AllowedAddressbookProviderIds.Contains(XmppContactsProviderId));
			}
			return @return;
		}

    }
}
