/*
 * Holds constant resource paths for the user icons: enabled, disabled and plain states, plus an
 * icon for all devices, all in one GUI content folder.
 */
namespace ZenvoNo.GUI.User.Models
{
	static class Pictures
	{

		public const string HomeEnabledIcon = "DllResources/ZenvoNo/GUI/Content/user_icon_ok.png";
		public const string HomeDisabledIcon = "DllResources/ZenvoNo/GUI/Content/user_icon_disable.png";
		public const string HomePlainIcon = "DllResources/ZenvoNo/GUI/Content/user_icon.png";
		public const string AllDevices = "DllResources/ZenvoNo/GUI/Content/user_all_devices.png";
	}
}
