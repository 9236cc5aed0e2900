/*
 * Carries an extension id and a details link as an IDetailsCategoryModel for the details template;
 * the constructor only stores both values.
 */
using EltaTor;
using EltaTor.Templates.Details;

namespace ZenvoNo.GUI.SIPExtension
{
    public class SIPDetailsMessageItem : IDetailsCategoryModel
    {
        public string ExtensionID { get; set; }
        public ActionLink DetailsLink { get; set; }

        public SIPDetailsMessageItem(string extensionID, ActionLink detailsURL)
        {
            this.ExtensionID = extensionID;
            this.DetailsLink = detailsURL;
        }
    }
}
