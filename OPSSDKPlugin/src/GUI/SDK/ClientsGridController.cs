/*
 * Backs the active-clients grid. Each update fetches the current clients from the SDK GUI service
 * over WCF, filters them and wraps each match in a ClientRowDisplay. Deleting rows asks the same
 * service to kick those clients.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using VeltaBex.GUI;
using EltaTor;
using EltaTor.Templates.CategoryList;
using EltaTor.Templates.Grid;

namespace OPSSDKPlugin.GUI.SDK
{
    [ControllerExport("ClientsGrid")]
    public class ClientsGridController : GenericGridController<ClientsFilterProperties>
    {
        public const string Name = "ClientsGrid";

        /// <summary>
        /// Ignores formCollection. The model always starts from empty filters and gets a newly
        /// generated GUID as its grid id on every call.
        /// </summary>
        public ActionResult Search(FormCollection formCollection)
        {
            var model = CreateControlModel(new ClientsFilterProperties(), Guid.NewGuid().ToString());
            var pageModel = CreatePageModel(model.GridId);

            var layoutModel = new GridLayoutModel(model, pageModel);

            return View(LayoutParts.UpdateView, layoutModel);
        }

        protected override GridPageModelData CreatePageModel(string gridId)
        {
            return new GridPageModelData();
        }

        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            // Each column's second argument is spelled the same as a ClientRowDisplay field name.
            return new List<IGridColumnDefinition>
                       {
                new TextGridColumn("Remote address", "RemoteAddress"),
                new TextGridColumn("User", "User"),
                new TextGridColumn("Last login", "LoginDate"),
            };
        }

        protected override GridDisplayProperties CreateDisplayProperties(ClientsFilterProperties filters)
        {
            return new GridDisplayProperties
            {
                CanCheckItems = true,
                ShowRowNumbers = true,
                GridColor = CategoryColor.Blue,
                HeaderText = "Active clients",
                GridImage = "/DllResources/ZenvoNo/GUI/Content/header_user_icon.png",
                GridImageMargin = "-6px 10px 0px 0px",
            };
}

        protected override List<IGridControlItem> OnUpdateItems(string gridId, ClientsFilterProperties gridProperties, out int rowCount)
        {
            var rows = new List<IGridControlItem>();

            var sdkService = CreateWCFService<ISdkGuiService>();
            foreach (var clientInfo in sdkService.GetActiveClients())
            {
                // The remote address must match exactly and case-sensitively; an empty filter lets
                // every address through.
                if (!string.IsNullOrEmpty(gridProperties.RemoteAddress) &&
                    clientInfo.RemoteAddress != gridProperties.RemoteAddress)
                {
                    continue;
                }
                // User matches as a substring after both sides are lowercased, so a filter of
                // "adm" keeps a user named "Admin".
                if (!string.IsNullOrEmpty(gridProperties.User) &&
                    !clientInfo.User.ToLower().Contains(gridProperties.User.ToLower()))
                {
                    continue;
                }
                rows.Add(new ClientRowDisplay(clientInfo));
            }

            // rowCount is the number of rows left after filtering, and the whole filtered list is
            // returned with no paging here.
            rowCount = rows.Count;
            return rows;
        }

        /// <summary>
        /// Row IDs are remote addresses, so when ids are those row IDs, KickClients receives client
        /// addresses. A new service proxy is created on each call.
        /// </summary>
        protected override void OnDeleteItems(ClientsFilterProperties gridProperties, string[] ids, bool isRemoveRules)
        {
            var sdkService = CreateWCFService<ISdkGuiService>();
            sdkService.KickClients(ids);
        }
    }
}
