/*
 * Backs the "HttpNotifications" grid page, which lists each API extension's notification URLs.
 * Rows come from the IHttpNotifierGUIService WCF service: OnUpdateItems wraps each HttpNotifier in
 * a NotificationGridModel whose ID is the API extension. OnDeleteItems sends the checked row IDs
 * back to the same service for removal. The subscribe link and each row link open the
 * HttpNotifierExtensionConfigGenerator controller.
 */
using System;
using System.Collections.Generic;
using log4net;
using DradaRia.Config;
using EltaTor;
using EltaTor.Templates.Grid;

namespace DradaRia.GUI
{
    [ControllerExport("HttpNotifications")]
    class HttpNotifierGridController : GridController
    {
        protected override GridPageModelData CreatePageModel(string gridId)
        {
            return new GridPageModelData()
                       {
                           InstallURL = new ActionLink("Subscribe", "Index", "HttpNotifierExtensionConfigGenerator", null),
                           AjaxNavigation = true,
                       };
        }
        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions() 
        { 
            // The second argument of each column names the NotificationGridModel property that the
            // column reads. ErrorUrl has no column.
            return new List<IGridColumnDefinition>() { 
                new LinkGridColumn("API extension", "ConfigLink"),
                new TextGridColumn("Call URL", "IncomingCallUrl"),
                new TextGridColumn("Message URL", "IncomingMessageUrl")              
            };
        }
        protected override GridDisplayProperties CreateDisplayProperties(GridFilterProperties filters)
        {
            return new GridDisplayProperties()
            {
                CanCheckItems = true,
                ShowRowNumbers = true,
                GridColor = EltaTor.Templates.CategoryList.CategoryColor.Green,
                HeaderText = "Subscribe to events",
                GridImage = "/Content/_images/log_header.png",
                GridImageMargin = "-5px 10px 0px 0px"
            };
        }

        /// <summary>
        /// Every update fetches all configs and ignores the filter properties, so rowCount is the
        /// total number of notifiers. Any exception, for example from the WCF call, gives a null
        /// list with rowCount 0.
        /// </summary>
        protected override List<IGridControlItem> OnUpdateItems(string gridId, GridFilterProperties gridProperties, out int rowCount)
        {
            try
            {
                IHttpNotifierGUIService proxy = CreateWCFService<IHttpNotifierGUIService>();

                List<HttpNotifier> extensions = proxy.GetAllConfig();

                List<IGridControlItem> gridRows = new List<IGridControlItem>();
                foreach (HttpNotifier httpNotifier in extensions)
                {
                    // The row link passes the API extension as id, so the config page opens that
                    // extension.
                    ActionLink configLink = new ActionLink(httpNotifier.ApiExtension, "Index", "HttpNotifierExtensionConfigGenerator", new { id = httpNotifier.ApiExtension });
                    gridRows.Add(new Model.NotificationGridModel(configLink, httpNotifier));
                }
                rowCount = extensions.Count;
                return gridRows;
            }
            catch (Exception)
            {
                rowCount = 0;
                return null;
            }
        }

        /// <summary>
        /// The ids are row IDs, which are API extensions. Unlike OnUpdateItems, this method does
        /// not catch exceptions from the service.
        /// </summary>
        protected override void OnDeleteItems(GridFilterProperties gridProperties, string[] ids, bool isRemoveRules)
        {
            IHttpNotifierGUIService proxy = CreateWCFService<IHttpNotifierGUIService>();
            proxy.RemoveMultiple(ids);
        }
    }
}
