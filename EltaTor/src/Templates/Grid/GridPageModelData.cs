/*
 * Holds page-level options around a grid: install and extra-button links, a drop-down list, and
 * Ajax navigation settings.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using EltaTor.Templates.Details;

namespace EltaTor.Templates.Grid
{
    public class GridPageModelData
    {
        public ActionLink InstallURL { get; set; }

        public ActionLink ExtraButtonURL { get; set; }

        public IEnumerable<SelectListItem> DropDownList { get; set; }

        public bool ExtraButtonUrlLeftFloated { get; set; }

        public bool AjaxNavigation { get; set; }

        public string ReplaceTargetId { get; set; }


        public GridPageModelData()
        {
            // Defaults to the same id that DetailsLayoutProperties gives the details content
            // panel.
            ReplaceTargetId = DetailsLayoutProperties.ContentPanelID;
        }
    }
}
