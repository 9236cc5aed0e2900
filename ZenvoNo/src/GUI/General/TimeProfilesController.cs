/*
 * Shows time profiles in a paged grid with add, configure and delete actions. All of these go
 * through a time profile service that is created over WCF when the controller is constructed. Each
 * profile on the requested page is wrapped in the generator's model, so the grid can read its
 * name, description and configure link.
 */
namespace ZenvoNo.GUI.General
{
    using VeltaBex.Config.TimeProfiles;
    using VeltaBex;
    using VeltaBex.TimeProfiles;
    using EltaTor;
    using EltaTor.Templates.CategoryList;
    using EltaTor.Templates.Grid;
    using System;
    using System.Collections.Generic;

    [ControllerExport("TimeProfiles")]
    internal class TimeProfilesController : GridController
    {
        public TimeProfilesController()
        {
            this.guiService = this.CreateWCFService<ITimeProfileGUIService>();
        }

        public const string Name = "TimeProfiles";

        private ITimeProfileGUIService guiService;

        protected override GridPageModelData CreatePageModel(string gridId)
        {
            return new GridPageModelData
                       {
                           InstallURL = new ActionLink("Add profile", "Index", TimeProfileConfigGeneratorController.Name),
                           AjaxNavigation = true
                       };
        }

        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            var columns = new List<IGridColumnDefinition>();

            // The second argument names a property on TimeProfileGeneratorModel, so these strings
            // must stay in step with that model.
            columns.Add(new TextGridColumn("Profile name", "ProfileName") {Width = 200});
            columns.Add(new TextGridColumn("Description", "Description") {Width = 400});
            columns.Add(new LinkGridColumn("Configure", "ConfigureLink"));

            return columns;
        }

        protected override GridDisplayProperties CreateDisplayProperties(GridFilterProperties filters)
        {
            return new GridDisplayProperties
                       {
                           CanCheckItems = true,
                           ShowRowNumbers = true,
                           GridColor = CategoryColor.Users,
                           HeaderText = "Time profiles",
                           GridImage = "/DllResources/ZenvoNo/GUI/Content/header_user_icon.png",
                           GridImageMargin = "-6px 10px 0px 0px"
                       };
        }

        protected override List<IGridControlItem> OnUpdateItems(string gridId, GridFilterProperties gridProperties,
                                                                out int rowCount)
        {
            try
            {
                // rowCount is set from the service result before the items are wrapped. Each
                // TimeProfileGeneratorModel carries the profile's ID and a configure link to the
                // generator controller.
                PageResult<TimeProfile> pageResult = this.guiService.GetPage(gridProperties);

                rowCount = pageResult.RowCount;

                var gridItems = new List<IGridControlItem>();

                foreach (TimeProfile config in pageResult.Items)
                {
                    gridItems.Add(new TimeProfileGeneratorModel(config));
                }
                return gridItems;
            }
            catch (Exception)
            {
                // Any failure while loading the page yields a zero count and a null list instead
                // of an error.
                rowCount = 0;
                return null;
            }
        }

        protected override void OnDeleteItems(GridFilterProperties gridProperties, string[] ids, bool isRemoveRules)
        {
            // Removes every checked profile by ID in one service call.
            this.guiService.RemoveMultiple(ids);
        }
    }
}
