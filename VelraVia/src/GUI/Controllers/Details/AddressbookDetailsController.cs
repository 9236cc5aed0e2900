/*
 * Builds the addressbook details page as a fixed list of categories. CreateModel assembles five
 * categories in order: a title, a Manage panel, a Contacts panel, and two more from
 * CreateExampleSolutions and CreateInformation, which this class does not define and so inherits
 * from DetailsController. The Manage panel links to configuration, providers and the log. The
 * Contacts panel links to the contacts grid and to the import and export pages of
 * AddressbookOperationController. The overridden properties hand names, text and images to the
 * base DetailsController.
 */
using System.Linq;
using VelraVia.GUI.Controllers.Config;
using VelraVia.GUI.Controllers.Grid;
using VeltaBex.GUI;
using EltaTor;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using EltaTor.Templates.EntityDetails;

namespace VelraVia.GUI.Controllers.Details
{
    /// <summary>
    /// Registered as "Addressbook", which is also the first path segment in the contact generator's
    /// redirect "/Addressbook/Index?subMenu=Contacts".
    /// </summary>
    [ControllerExport(Name)]
    class AddressbookDetailsController : DetailsController
    {
        public const string Name = "Addressbook";
        /// <summary>
        /// Shared action name, used by the links here and by other controllers that build redirects
        /// back to this page.
        /// </summary>
        public const string IndexAction = "Index";

        /// <summary>
        /// The same generator controller is the target of the Configure link and of the layout's
        /// PostURL.
        /// </summary>
        protected override string ConfigControllerName { get { return AddressbookConfigGeneratorController.Name; } }

        /// <summary>
        /// The main title is the controller name itself, so it reads "Addressbook".
        /// </summary>
        protected override string MainTitle { get { return Name; } }

        protected override string InformationText
        {
            // Serves the HTML constant below.
            get { return infoText; }
        }

        /// <summary>
        /// Selects the addressbook group of example solutions.
        /// </summary>
        protected override SolutionCategory ExampleSolutionCategory { get { return SolutionCategory.Addressbook; } }

        /// <summary>
        /// Same icon as the one used in the title category.
        /// </summary>
        protected override string BasicImage { get { return "/DllResources/ZenvoNo/GUI/Content/user_icon.png"; } }

        #region Implementation

        /// <summary>
        /// Shown as HTML on the details page, so the anchor tags render as a link to the access
        /// profile settings.
        /// </summary>
        private const string infoText = @"The addressbook of Ozeki Phone Sytem XE lets you create a compiled addressbook consisting of different provider sources. Contacts existing in the addressbook can be used to identify the owners of incoming calls, or to "+
            @"replace the phone numbers to information regarding the owner of the call. The addressbook can be accessed from all external APIs and can be easily paged and searched for your convenience. User rights regarding information queries are controlled by the "+
            @"<b>"+
                @"<a href='/SecurityBar/Index?subMenu=Acl' target='_blank'>"+
                    @"User Access Profile"+
                @"</a>"+
            @"</b> "+
            @"system. Each newly added provider is automatically added as allowed to every profile, therefore revoking rights must be done manually on the Preferences configuration form.";

        /// <summary>
        /// Log names take the form "Addressbook.{id}", for example "Addressbook.42".
        /// </summary>
        protected override string GetLoggerName(string id)
        {
            // The id is inserted as given, so a null or empty id leaves the trailing dot, as in
            // "Addressbook.".
            return string.Format("{0}.{1}", Name, id);
        }

        protected override NewDetailsModel CreateModel()
        {
            // Name fills three of the layout slots, and posting goes to the config generator's
            // Index with no route values.
            var layoutProperties = new DetailsLayoutProperties(
                Name,
                Name,
                new PostURL(IndexAction, AddressbookConfigGeneratorController.Name, null),
                Name);

            // The categories are rendered in the order they are listed here.
            var model = new NewDetailsModel(layoutProperties)
            {
                Categories =
                {
                    CreateTitleCategory(),
                    CreateManageCategory(),
                    CreateContactsCategory(),
                    CreateExampleSolutions(),
                    CreateInformation()
                }
            };

            return model;
        }

        private DetailsCategory CreateTitleCategory()
        {
            // Title category showing the page name next to BasicImage.
            var titleCategory = new DetailsTitleModel
            {
                MainTitle = Name,
                Image = BasicImage
            };

            return new DetailsCategory("EntityDetails/Title", titleCategory);
        }

        private DetailsCategory CreateManageCategory()
        {
            var manageModel = new ManageModel();

            // Opens the addressbook configuration form through the generator controller's Index
            // action.
            var configureLink = new DetailsPanelLinkItem
            {
                Name = "Configure",
                Image = "/Content/_images/EntityDetails/configure.png",
                ActionLink = new ActionLink("Configure", IndexAction, AddressbookConfigGeneratorController.Name, null)
            };
            manageModel.Items.Add(configureLink);

            // The providers controller is named by a string literal rather than a constant.
            var providersLink = new DetailsPanelLinkItem
            {
                Name = "Providers",
                Image = "/DllResources/VelraVia/GUI/Content/provider_icon.png",
                ActionLink = new ActionLink("Providers", IndexAction, "AddressbookProviders", null)
            };
            manageModel.Items.Add(providersLink);

            // Passes id "Addressbook" with paged off to Log/ShowLog.
            var logLink = new DetailsPanelLinkItem
            {
                Name = "Log",
                Image = "/Content/_images/EntityDetails/eventlog.png",
                ActionLink = new ActionLink("Log", "ShowLog", "Log", new { id = Name, paged = false })
            };
            manageModel.Items.Add(logLink);

            return new DetailsCategory("Manage", "EntityDetails/Manage", manageModel);
        }

        private DetailsCategory CreateContactsCategory()
        {
            var manageModel = new ManageModel();

            // "AddressbookContacts" is the same value as AddressbookContactsGridController.Name,
            // written here as a literal.
            var contactsLink = new DetailsPanelLinkItem
            {
                Name = "Contacts",
                Image = "/DllResources/VelraVia/GUI/Content/contacts_icon.png",
                ActionLink = new ActionLink("Contacts", IndexAction, "AddressbookContacts", null)
            };
            manageModel.Items.Add(contactsLink);

            // The import link uses the name "Groups" even though its action opens the import page.
            var groupsLink = new DetailsPanelLinkItem
            {
                Name = "Groups",
                Image = "/DllResources/VelraVia/GUI/Content/import_icon.png",
                ActionLink = new ActionLink("Import", "GetImportPage", AddressbookOperationController.Name, null)
            };
            manageModel.Items.Add(groupsLink);

            // This item also uses the name "Groups" while its action opens the export page.
            var exportLink = new DetailsPanelLinkItem
            {
                Name = "Groups",
                Image = "/DllResources/VelraVia/GUI/Content/export_icon.png",
                ActionLink = new ActionLink("Export", "GetExportPage", AddressbookOperationController.Name, null)
            };
            manageModel.Items.Add(exportLink);

            // Reuses the Manage template but puts the panel under the title "Contacts".
            return new DetailsCategory("Contacts", "EntityDetails/Manage", manageModel);
        }
        #endregion Implementation
    }
}
