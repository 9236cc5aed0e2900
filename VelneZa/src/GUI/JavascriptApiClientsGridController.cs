/*
 * Shows the clients connected to the JavaScript API in a grid with checkable rows, and disconnects
 * the checked ones on delete. Each refresh asks the JavaScript GUI service for the client list.
 * For a client tied to a user, it looks that user up and appends a link to the user's details
 * page. Both services are created over WCF in the constructor.
 */
namespace VelneZa.GUI
{
    using System.Collections.Generic;
    using System.Web;
    using VelneZa.GUI.Models;

    using VeltaBex;
    using VeltaBex.GUI.User;

    using EltaTor;
    using EltaTor.Templates.CategoryList;
    using EltaTor.Templates.Grid;

    [ControllerExport(Name)]
    public class JavascriptApiClientsGridController : GenericGridController<JavascriptApiGridFilterProperties>
    {
        public const string Name = "JavascriptApiClientsGrid";

        private IJavascriptGUIService javascriptGuiService;

        private IUserGUIService userGuiService;

        public JavascriptApiClientsGridController()
        {
            this.javascriptGuiService = this.CreateWCFService<IJavascriptGUIService>();
            this.userGuiService = this.CreateWCFService<IUserGUIService>();
        }

        protected override GridDisplayProperties CreateDisplayProperties(JavascriptApiGridFilterProperties filters)
        {
            return new GridDisplayProperties
            {
                CanCheckItems = true,
                ShowRowNumbers = true,
                GridColor = CategoryColor.Green,
                HeaderText = "Active clients",
                GridImage = "/DllResources/ZenvoNo/GUI/Content/header_user_icon.png",
                GridImageMargin = "-6px 10px 0px 0px"
            };
        }

        protected override GridPageModelData CreatePageModel(string gridId)
        {
            return new GridPageModelData();
        }

        /// <summary>
        /// The whole client list is returned at once. The filter properties are not applied, and
        /// rowCount equals the number of clients.
        /// </summary>
        protected override List<IGridControlItem> OnUpdateItems(string gridId, JavascriptApiGridFilterProperties gridProperties, out int rowCount)
        {
            var result = new List<IGridControlItem>();
            var clients = this.javascriptGuiService.GetClientInfos();

            foreach (var client in clients)
            {
                var item = new JavascriptApiClientGridControlItem(client);

                // A client with a user name that no user record matches keeps the plain text.
                if (!string.IsNullOrEmpty(item.User))
                {
                    var user = this.userGuiService.Get(item.User);

                    if (user != null)
                    {
                        // The user ID is URL-encoded and then attribute-encoded for the href, and
                        // the full name is HTML-encoded for the link text. For example, an ID of
                        // "a b" becomes "a+b" in the link.
                        item.User += string.Format(
                            " (<a href='/UserDetails/DetailsIndex?id={0}'>{1}</a>)",
                            HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(user.ID)),
                            HttpUtility.HtmlEncode(user.ContactDetails.FullName));
                    }
                }

                result.Add(item);
            }

            rowCount = result.Count;
            return result;
        }

        /// <summary>
        /// The checked row IDs go to KickClients. Nothing is removed from the grid here; the next
        /// refresh shows the new client list.
        /// </summary>
        protected override void OnDeleteItems(JavascriptApiGridFilterProperties gridProperties, string[] ids, bool removeRules)
        {
            this.javascriptGuiService.KickClients(ids);
        }

        /// <summary>
        /// The second argument of each column names the grid item property that the column
        /// displays.
        /// </summary>
        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            return new List<IGridColumnDefinition>()
            {
                new TextGridColumn("Remote address", "RemoteAddress"),
                new TextGridColumn("User", "User"),
                new TextGridColumn("Login date", "LoginDate"),
                new TextGridColumn("State", "ClientState")
            };
        }
    }
}
