/*
 * Holds the image paths the GUI uses for SMPP, SMPP server and GSM modem extensions, message
 * folders and composing, plus two default ID prefix strings. The fields are public static and not
 * readonly, so any code can reassign them at runtime.
 */
namespace BrireRex.GUI
{
	/// <summary>
	/// Contains paths of pictures used for GUI.
	/// </summary>
	static class Pictures
	{
		/// <summary>
		/// The SMPP and modem providers return Plain as CategoryIcon, Active as EnabledIcon,
		/// Inactive as DisconnectedIcon and Disabled as DisabledIcon.
		/// </summary>
		public static string SmppIcon = "DllResources/BrireRex/GUI/Content/images/smpp_sms.png";
		public static string SmppActive = "DllResources/BrireRex/GUI/Content/images/smpp_sms_ok.png";
		public static string SmppInactive = "DllResources/BrireRex/GUI/Content/images/smpp_sms_inactive.png";
		public static string SmppDisabled = "DllResources/BrireRex/GUI/Content/images/smpp_sms_disable.png";
		public static string SmppPlain = "DllResources/BrireRex/GUI/Content/images/smpp_sms_plain.png";

	public static string GsmModemIcon = "DllResources/BrireRex/GUI/Content/images/sms_gsmmodem_symcard.png";
		public static string GsmModemActive = "DllResources/BrireRex/GUI/Content/images/sms_gsmmodem_symcard_ok.png";
		public static string GsmModemInactive = "DllResources/BrireRex/GUI/Content/images/sms_gsmmodem_symcard_inactive.png";
		public static string GsmModemDisabled = "DllResources/BrireRex/GUI/Content/images/sms_gsmmodem_symcard_disable.png";
		public static string GsmModemPlain = "DllResources/BrireRex/GUI/Content/images/sms_gsmmodem_symcard_plain.png";

		/// <summary>
		/// The SMPP server plain image points to the same file as its icon.
		/// </summary>
		public static string SmppServerIcon = "DllResources/BrireRex/GUI/Content/images/smpp_server.png";
		public static string SmppServerActive = "DllResources/BrireRex/GUI/Content/images/smpp_server_ok.png";
		public static string SmppServerInactive = "DllResources/BrireRex/GUI/Content/images/smpp_server_inactive.png";
		public static string SmppServerDisabled = "DllResources/BrireRex/GUI/Content/images/smpp_server_disable.png";
		public static string SmppServerPlain = "DllResources/BrireRex/GUI/Content/images/smpp_server.png";

		public static string FolderInbox = "DllResources/BrireRex/GUI/Content/images/finbox_icon.png";
		public static string FolderOutbox = "DllResources/BrireRex/GUI/Content/images/foutbox_icon.png";
		public static string FolderSentbox = "DllResources/BrireRex/GUI/Content/images/fsent_icon.png";
		public static string FolderNotSentbox = "DllResources/BrireRex/GUI/Content/images/fnot_sent_icon.png";
		public static string FolderDeletedbox = "DllResources/BrireRex/GUI/Content/images/ftrash_icon.png";
		public static string ComposeIcon = "DllResources/BrireRex/GUI/Content/images/compose.png";
		public static string SmppAndroidQrCode = "DllResources/BrireRex/GUI/Content/images/android-sms-software-qr.gif";

		public static string SmsComposeEnvelope = "DllResources/BrireRex/GUI/Content/images/sms_compose_envelope.png";

		/// <summary>
		/// These two values are ID prefixes rather than image paths.
		/// </summary>
		public static string DefaultGSMIDPrefix = "SMSModem";
		public static string DefaultSMPPIDPrefix = "SMPPService";
	}
}
