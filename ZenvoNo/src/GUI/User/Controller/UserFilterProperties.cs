/*
 * Carries the filter values for the user grid on top of the inherited grid filter settings. The
 * constructor and ResetInheritedProperties set the same starting state (text filters null, status
 * "All", strict search mode), so a reset filter matches a freshly created one.
 */
#region Using Directives

using EltaTor.Templates.Grid;
using EltaTor.Templates.Grid.Data;

#endregion

namespace ZenvoNo.GUI.User.Controller
{
    /// <summary>
    /// GridFilterProperties class implementation for User Grid page
    /// </summary>
    public class UserFilterProperties : GridFilterProperties
    {
        #region Properties

        public string General { get; set; }

        public string UserLogin { get; set; }

        public string UserFullName { get; set; }

        public string UserPhoneNumber { get; set; }

        public string UserStatus { get; set; }

        #endregion

        public UserFilterProperties()
        {
            UserStatus = "All";
            SearchMode = SearchMode.Strict;
        }

        public override void ResetInheritedProperties()
        {
            General = null;
            UserLogin = null;
            UserFullName = null;
            UserPhoneNumber = null;
            UserStatus = "All";
            SearchMode = SearchMode.Strict;
        }
    }
}
