using System.Collections.Generic;
using VeltaBex.GUI;
using VeltaBex.GUI.User;
using ZenvoNo.GUI.User.Models;
using EltaTor;
using EltaTor.Templates.CategoryList;
using EltaTor.Templates.Grid;
using EltaTor.Templates.Grid.Data;

namespace ZenvoNo.GUI.User.Controller
{
    /// <summary>
    /// The Users grid (menu "Users", /UserGrid/Index): the office users from IUserGUIService as UserGridEntity rows.
    /// </summary>
    [ControllerExport("UserGrid")]
    class UserGridController : GenericGridController<UserFilterProperties>
    {
        private IUserGUIService userGUIService;

        public UserGridController()
        {
            userGUIService = CreateWCFService<IUserGUIService>();
        }

        protected override GridDisplayProperties CreateDisplayProperties(UserFilterProperties filters)
        {
            return new GridDisplayProperties { CanCheckItems = true, ShowRowNumbers = true, GridColor = CategoryColor.Green, HeaderText = "Users" };
        }

        protected override GridPageModelData CreatePageModel(string gridId)
        {
            return new GridPageModelData { InstallURL = new ActionLink("Add user", "CreateNew", "UserDetails") };
        }

        protected override List<IGridControlItem> OnUpdateItems(string gridId, UserFilterProperties filters, out int rowCount)
        {
            var result = userGUIService.GetUserInfos(filters.PageIndex, filters.ItemsPerPage, filters.OrderBy, filters.OrderDirection,
                new SearchCriteria<UserConfig>(new UserConfig { Username = filters.UserLogin, PhoneNumber = filters.UserPhoneNumber }, filters.General));
            var items = new List<IGridControlItem>();
            foreach (var user in result.UserInfos)
            {
                items.Add(new UserGridEntity(user.ID, new ActionLink(user.Username, "DetailsIndex", "UserDetails", new { id = user.ID }),
                    user.ContactDetails.FullName, user.PhoneNumber, user.Devices, user.Enabled ? "Enabled" : "Disabled"));
            }
            rowCount = result.RowCount;
            return items;
        }

        protected override void OnDeleteItems(UserFilterProperties filters, string[] ids, bool removeRules)
        {
            foreach (var id in ids)
                userGUIService.Remove(id);
        }

        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            return new List<IGridColumnDefinition>
            {
                new LinkGridColumn("Username", "Username"),
                new TextGridColumn("Full name", "FullName"),
                new TextGridColumn("Phone number", "PhoneNumber"),
                new TextGridColumn("Devices", "NumberOfDevices"),
                new TextGridColumn("Status", "Status"),
            };
        }
    }
}
