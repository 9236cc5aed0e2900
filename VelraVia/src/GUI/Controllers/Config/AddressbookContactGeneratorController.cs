/*
 * Serves the form for creating or editing one addressbook contact and accepts its posted values.
 * Index loads the current user's contact, or a blank one, wraps it in a model and renders the
 * generated form. Receive parses the posted fields into a contact, then modifies or adds it
 * through the GUI service. Success and cancel both lead to the details page's Contacts submenu.
 */
using System.Web.Mvc;
using VelraVia.GUI.Controllers.Details;
using VelraVia.GUI.Models;
using VeltaBex.Addressbook;
using VeltaBex.Config.Addressbook;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;

namespace VelraVia.GUI.Controllers.Config
{
    [ControllerExport(Name)]
    class AddressbookContactGeneratorController
        : BaseGeneratorController<AddressbookEntry, AddressbookContactGeneratorModel, IAddressbookGUIService>
    {
        public const string Name = "AddressbookContactsGenerator";

        public override string PostRedirectUrl
        {
            get { return string.Format("/{0}/{1}?subMenu={2}", AddressbookDetailsController.Name, AddressbookDetailsController.IndexAction, "Contacts"); }
        }

        public override string CancelRedirectUrl { get { return PostRedirectUrl; } }

        public override string GetDetailsControllerName
        {
            get { return AddressbookDetailsController.Name; }
        }

        public ActionResult Index(string id)
        {
            AddressbookEntry config;
            // A null or empty id means a new contact, so InstallNew is raised and a blank entry is
            // used.
            if (string.IsNullOrEmpty(id))
            {
                InstallNew = true;
                config = new AddressbookEntry();
            }
            else
            {
                config = GUIService.GetEntryById(id, User.Identity.Name);
            }

            // An id the service cannot find for this user also falls back to a blank entry, but
            // InstallNew keeps its current value.
            if (config == null)
            {
                config = new AddressbookEntry();
            }

            var model = GetModelFromConfig(config, GUIService);
            model.Header = new ConfigHeader("Addressbook entry");

            // The ContainsKey check keeps Add from throwing on a duplicate key when the route
            // already carries an id.
            if(!RouteData.Values.ContainsKey("id") && id!=null)
                RouteData.Values.Add("id", id);

            return GenerateConfigForm(model);
        }

        [ValidateInput(false)]
        public JsonResult Receive(FormCollection receivedData, string id)
        {
            // The model and stored config are not needed here, because GetConfigFromModel builds
            // the contact purely from the posted form fields.
            AddressbookEntry config = GetConfigFromModel(null, null, receivedData);
            // The contact's id is its posted field, else the posted or routed id (Receive/<id>); a
            // provider not posted is the one that holds the contact.
            config.id = config.id ?? id;
            if (config.id != null && config.ProviderId == null)
                config.ProviderId = GUIService.GetEntryById(config.id, User.Identity.Name)?.ProviderId;

            // A known id means an edit, which is sent to the contact's provider. Without an id,
            // the entry is added as new.
            if (config.id != null)
            {
                GUIService.ModifyAddressbookEntry(config.ProviderId, config, User.Identity.Name);
            }
            else
            {
                GUIService.AddAddressbookEntry(config, User.Identity.Name);
            }

            return ResultSuccessful(config.id);
        }

        protected override AddressbookContactGeneratorModel GetModelFromConfig(AddressbookEntry config, IAddressbookGUIService guiService)
        {
            return new AddressbookContactGeneratorModel
            {
                AddressbookEntry = config,
            };
        }

        protected override AddressbookEntry GetConfigFromModel(
            AddressbookContactGeneratorModel model,
            AddressbookEntry storedConfig,
            FormCollection receivedData)
        {
            return receivedData.GetAddressbookEntry();
        }
    }
}
