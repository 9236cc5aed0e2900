/*
 * Handles addressbook file operations for the web GUI: example import downloads embedded in the
 * assembly, the import and export pages, importing an uploaded file and returning an exported one.
 * All addressbook work goes through a WCF GUI service client created once per controller instance.
 * Export and provider lookups pass the signed-in user's name.
 */
using System;
using EltaTor;
using VeltaBex.Addressbook;
using VelraVia.GUI.Models;
using System.Web.Mvc;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace VelraVia.GUI.Controllers.Config
{
    [ControllerExport(Name)]
    class AddressbookOperationController : BaseController
    {
        public const string Name = "AddressbookOperation";

        private IAddressbookGUIService addressbookGuiService;

        public AddressbookOperationController()
            : base()
        {
            addressbookGuiService = CreateWCFService<IAddressbookGUIService>();
        }

        #region Import
        /// <summary>
        /// The GetImportExampleCsv method.
        /// </summary>
        /// <returns> a file to download </returns>
        public FileResult GetImportExampleCsv()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The example is read from an assembly-embedded resource, so this name must match the
            // resource's namespace-qualified path.
            Stream stream = assembly.GetManifestResourceStream("VelraVia.Examples.addressbookimportcsv.csv");

            // An existing Content-Disposition header is kept. Otherwise the response is marked as
            // an attachment with a fixed file name, which makes the browser download it.
            if (Response.Headers["Content-Disposition"] == null)
            {
                Response.Headers["Content-Disposition"] = String.Format("attachment; filename={0}", "addressbookimportcsv.csv");
            }

            return new FileStreamResult(stream, "text/csv");
        }

        /// <summary>
        /// The GetImportExampleXml method.
        /// </summary>
        /// <returns> a file to download </returns>
        public FileResult GetImportExampleXml()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream stream = assembly.GetManifestResourceStream("VelraVia.Examples.addressbookimportxml.xml");

            if (Response.Headers["Content-Disposition"] == null)
            {
                Response.Headers["Content-Disposition"] = String.Format("attachment; filename={0}", "addressbookimportxml.xml");
            }

            return new FileStreamResult(stream, "text/xml");
        }

        /// <summary>
        /// The GetImportPage method.
        /// </summary>
        /// <returns> return view result </returns>
        public ViewResult GetImportPage()
        {
            return View("~/GUI/Views/AddressbookImport.cshtml");
        }
        #endregion

        #region Export
        /// <summary>
        /// The GetExportPage method.
        /// </summary>
        /// <returns> return view result </returns>
        public ViewResult GetExportPage()
        {
            AddressbookExportPageModel model = new AddressbookExportPageModel();
            // Walks every value of the provider-type enum and asks the service for this user's
            // providers of that type. Each provider id is mapped to its display name for the
            // page's selection list.
            foreach (AddressbookProviderType type in Enum.GetValues(typeof(AddressbookProviderType)))
            {
                List<AddressbookProviderInfo> providerList = addressbookGuiService.GetProvidersByType(type, User.Identity.Name);
                foreach (AddressbookProviderInfo provider in providerList)
                {
                    model.ProviderList.Add(provider.Id, provider.Name);
                }
            }
            return View("~/GUI/Views/AddressbookExport.cshtml", model);
        }

        /// <summary>
        /// The ImportRequest method.
        /// </summary>
        /// <returns> Returns with redirect to list the contacts after import </returns>
        public ActionResult ImportRequest(string importFile)
        {
            if (!String.IsNullOrEmpty(importFile))
            {
                // The upload name is mapped to a physical path. The import runs only when that
                // path stays inside the upload folder and the file exists, and the user is
                // redirected to the contacts list either way.
                string fileName = EltaTor.UploadUtility.GetPhysicalPath(importFile);
                if (IsInUploadFolder(importFile, fileName) && System.IO.File.Exists(fileName))
                {
                    addressbookGuiService.ImportRequest(fileName);
                }

            }
            return Redirect(String.Format("/Addressbook/Index?subMenu=Contacts"));
        }

        private static bool IsInUploadFolder(string importFile, string fileName)
        {
            string baseFolder = Path.GetDirectoryName(Path.GetFullPath(EltaTor.UploadUtility.GetPhysicalPath(Path.GetFileName(importFile))));
            if (String.IsNullOrEmpty(baseFolder))
                return false;
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFolder += Path.DirectorySeparatorChar;
            return Path.GetFullPath(fileName).StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// This method is called when exporting the addressbook.
        /// </summary>
        /// <param name="exportFormat">CSV or XML</param>
        /// <param name="providers">Which providers to export</param>
        /// <returns>Either the exportfile or null, null is only returned in the unlikely case of an error.</returns>
        public FileResult ExportRequest(string exportFormat, string providers)
        {
            // No format means no export. The service returns the generated file's path, or null,
            // and a null is passed straight back.
            if (String.IsNullOrEmpty(exportFormat))
                return null;
            string exportFile = addressbookGuiService.ExportRequest(exportFormat, providers, User.Identity.Name);
            if (exportFile == null)
                return null;
            if (Response.Headers["Content-Disposition"] == null)
            {
                Response.Headers["Content-Disposition"] = String.Format(
                    "attachment; filename={0}",
                    Path.GetFileName(exportFile));
            }
            // The MIME type is built from the format name, so csv becomes text/csv. The download
            // name is the export file's own name.
            return new FilePathResult(exportFile, String.Format("text/{0}", exportFormat));
        }
        #endregion
    }
}
