/*
 * Page model for addressbook export, holding the file formats and the providers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelraVia.Model;

namespace VelraVia.GUI.Models {
    public class AddressbookExportPageModel {
        public List<string> AddressbookFileTypes { get; private set; }
        public Dictionary<string, string> ProviderList { get; private set; }

        public AddressbookExportPageModel() {
            // Takes every member name of AddressbookFileType as a format.
            AddressbookFileTypes = Enum.GetNames(typeof(AddressbookFileType)).ToList();
            // Starts empty and is never filled here.
            ProviderList = new Dictionary<string, string>();
        }
    }
}
