/*
 * Drives the Security details page. Property overrides feed the DetailsController base with the
 * title, icon, information text and example category, and CreateModel assembles the page sections.
 * The page links to the access profile, encryption key, security incident, IP blacklist and TLS
 * certificate screens. DownloadEncryptionTool serves the decryption tool folder as a zip and is
 * reached from a link inside the information text.
 */
using System.IO;
using System.Web.Mvc;
using VeltaBex.GUI;
using EltaTor;
using EltaTor.Templates.EntityDetails;
using EltaTor.Templates.Details;
using EltaTor.Helpers;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details.Items;

namespace ZenvoNo.GUI.General
{
    [ControllerExport(ControllerName)]
    public class SecurityBarController : DetailsController
    {
        public const string ControllerName = "SecurityBar";

        /// <summary>
        /// The text holds HTML anchors; the second one targets this controller's
        /// DownloadEncryptionTool action by route.
        /// </summary>
        private const string Information = "These settings contain various security options including anti-hacking, IP blacklist and call recording encryption. Please follow our guides at <a href='http://www.ozekiphone.com'><b>www.ozekiphone.com</b></a> to configure your PBX for the utmost protection. If you wish to decrypt encrypted call recordings, please <a href='/SecurityBar/DownloadEncryptionTool'><b>click here to download our decryption tool</b></a> to save and listen to the audio files.";

        protected override string ConfigControllerName
        {
            get { return "ACL"; }
        }

        protected override string MainTitle
        {
            get { return "Security"; }
        }

        protected override string InformationText
        {
            get { return Information; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.Security; }
        }

        protected override string BasicImage
        {
            get { return "DllResources/ZenvoNo/GUI/Content/security_icon_large.png"; }
        }

        /// <summary>
        /// Zips the Tools/EncryptionTool folder under the install directory into PeltaRen.zip and
        /// sends it as application/zip. It returns null, with no file, when that folder does not
        /// exist or when the zipper service gives back no path.
        /// </summary>
        public FileResult DownloadEncryptionTool()
        {
            IPBXGUIService pbxService = CreateWCFService<IPBXGUIService>();
            IZipperGUIService zipperService = CreateWCFService<IZipperGUIService>();

            string installDirectory = pbxService.GetInstallDirecoryLocation();
            // Path.Combine joins the parts with the platform separator, so an install directory X
            // becomes X\Tools\EncryptionTool on Windows.
            installDirectory = Path.Combine(installDirectory, "Tools", "EncryptionTool");

            if (!Directory.Exists(installDirectory))
            {
                return null;
            }

            // ZipDirectory is given the archive name and the folder; the path it returns is what
            // File reads.
            string zipPath = zipperService.ZipDirectory("PeltaRen.zip", installDirectory);
            if(zipPath == null)
            {
                return null;
            }

            return File(zipPath, "application/zip", "PeltaRen.zip");
        }

        /// <summary>
        /// Categories are added in this order: title, the Configure panel of links, example
        /// solutions, then information.
        /// </summary>
        protected override NewDetailsModel CreateModel()
        {
            string iconSource = "security";
            string title = "Security";

            PostURL OverviewConfigureAction = GetConfigureAction();
            // The controller name is read from the current context rather than from
            // ControllerName, so the layout properties carry the name under which this request was
            // routed.
            string controller = ControllerNameHelper.GetContextControllerName(this.ControllerContext);

            DetailsLayoutProperties properties = new DetailsLayoutProperties(iconSource, title, OverviewConfigureAction, controller);
            NewDetailsModel model = new NewDetailsModel(properties);

            // The title section reuses the MainTitle and BasicImage overrides, so the header and
            // the details title match.
            DetailsTitleModel titleModel = new DetailsTitleModel();
            titleModel.MainTitle = MainTitle;
            titleModel.Image = BasicImage;
            model.Categories.Add(new DetailsCategory("EntityDetails/Title", titleModel));
            

            // Each link item pairs a name, an icon and an ActionLink to the Index action of its
            // target controller.
            ManageModel manageModel = new ManageModel();
            manageModel.Items.Add(new DetailsPanelLinkItem()
            {
                Name = "Acl",
                ActionLink = new ActionLink("User access profiles", "Index", "ACL"),
                Image = "DllResources/ZenvoNo/GUI/Content/access_profile_icon.png"
            });


            manageModel.Items.Add(new DetailsPanelLinkItem()
            {
                Name = "Keys",
                Image = "DllResources/ZenvoNo/GUI/Content/security_icon_small.png",
                ActionLink = new ActionLink("Encryption keys", "Index", "EncryptionKeysGrid")
            });

            manageModel.Items.Add(new DetailsPanelLinkItem()
            {
                Name = "Security",
                Image = "/Content/_images/EntityDetails/security_icon.png",
                ActionLink = new ActionLink("Security incidents", "Index", "SecurityConfigGenerator")
            });

            manageModel.Items.Add(new DetailsPanelLinkItem()
            {
                Name = "Blacklist",
                Image = "/Content/_images/EntityDetails/blacklist_icon.png",
                ActionLink = new ActionLink("IP Blacklist", "Index", "Blacklist")
            });

            manageModel.Items.Add(new DetailsPanelLinkItem()
            {
                Name = "TLSCertificates",
                Image = "/Content/_images/EntityDetails/certificate-icon.png",
                ActionLink = new ActionLink("TLS certificates", "Index", "TLSCertificateGrid")
            });

            model.Categories.Add(new DetailsCategory("Configure", "EntityDetails/Manage", manageModel));

            model.Categories.Add(CreateExampleSolutions());

            model.Categories.Add(CreateInformation());

            return model;
        }

        protected override string GetLoggerName(string id)
        {
            return "";
        }
    }
}
