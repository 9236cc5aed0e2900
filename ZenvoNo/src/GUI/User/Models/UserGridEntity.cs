/*
 * Holds one row of the user grid. All values are set once in the constructor and have private
 * setters, and Username is an ActionLink rather than plain text.
 */
#region Using Directives

using System.Collections.Generic;
using EltaTor;
using EltaTor.Templates.Grid;

#endregion

namespace ZenvoNo.GUI.User.Models
{
    /// <summary>
    /// Entities for grid rows.
    /// Instances of this class are able to display the content of themselves.
    /// </summary>
    public class UserGridEntity : IGridControlItem
    {
        #region Properties

        public string ID { get; private set; }

        public ActionLink Username { get; private set; }

        public string FullName { get; private set; }

        public string PhoneNumber { get; private set; }

        public List<string> Devices { get; private set; }

        /// <summary>
        /// This is computed on each read from the list reference passed to the constructor. It
        /// follows later changes to that list and throws if devices was null.
        /// </summary>
        public int NumberOfDevices { get { return Devices.Count; } }

        public string Status { get; private set; }

        #endregion

        #region Constructor

        public UserGridEntity(string id, ActionLink username, string fullName, string phoneNumber, List<string> devices, string status)
        {
            ID = id;
            Username = username;
            FullName = fullName;
            PhoneNumber = phoneNumber;
            Devices = devices;
            Status = status;
        }

        #endregion
    }
}
