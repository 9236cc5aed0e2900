namespace VelraVia.GUI.Views
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using EltaTor.Templates.Grid;
    using EltaTor.Templates.Listview;
    using VelraVia.GUI.Models;

    /// <summary>
    /// The provider chooser above the contacts grid: the grid lists the chosen provider's contacts
    /// (its Provider filter).
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/AddressbookContactsExtraHeader.cshtml")]
    public class AddressbookContactsExtraHeader : System.Web.Mvc.WebViewPage<ListViewModel>
    {
        public override void Execute()
        {
            var pageModel = (GridPageModelData)Model.PageModel;
            var filters = Model.ListView.GridFilters as AddressbookContactsGridFilterProperties;
            // Without a chosen provider the grid lists the first provider's contacts.
            string provider = filters == null ? null : filters.Provider;
            bool first = true;

            WriteLiteral("<form class=\"addressbookProviderSelect\" method=\"get\" action=\"/AddressbookContacts/Index\">\r\n");
            WriteLiteral("    <label for=\"addressbookProvider\">Provider: </label>\r\n");
            WriteLiteral("    <select id=\"addressbookProvider\" name=\"Provider\" onchange=\"this.form.submit();\">\r\n");
            foreach (SelectListItem item in pageModel.DropDownList)
            {
                bool selected = string.IsNullOrEmpty(provider) ? first : item.Value == provider;
                first = false;
                WriteLiteral("        <option value=\"");
                Write(item.Value);
                WriteLiteral(selected ? "\" selected=\"selected\">" : "\">");
                Write(item.Text);
                WriteLiteral("</option>\r\n");
            }
            WriteLiteral("    </select>\r\n</form>\r\n");
        }
    }
}
