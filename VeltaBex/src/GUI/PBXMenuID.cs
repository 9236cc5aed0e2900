/*
 * Gathers the fixed string identifiers of the PBX GUI menu entries in one class, each a braced
 * GUID string, so code can refer to a menu entry by name instead of by literal.
 */
namespace VeltaBex.GUI
{
	public class PBXMenuID
	{
		/// <summary>
		/// These are const fields, so their values are copied into each assembly that uses them at
		/// compile time. A change takes effect in such an assembly only after it is rebuilt.
		/// </summary>
		public const string OutsideLines = "{C86432B6-7D36-4B4E-811F-A85AE80A0409}";
		public const string Extensions = "{4F33979F-B321-4F24-B61F-FD3F5291DE77}";
        public const string DialPlan = "{E67C801B-210E-4B07-9286-863E5F28D23D}";
		public const string SystemLog = "{7158B98A-EEF2-4943-8F8F-1E0468FD48AA}";
		public const string CallHistory = "{1F16850D-6679-4DBE-B3DE-E2C19107EF88}";
        public const string MessageHistory = "{6C9553A3-D3B0-4968-A996-31BF3F36A51A}";
		public const string GenerateErrorReport = "{7F8CC2DB-29BC-4237-ADDA-6BD3B81EC8CE}";
		public const string SystemStatus = "{813C29C1-54F1-4041-ABE1-BF4ADD70044B}";
		public const string Preferences = "{99B551F2-1421-451C-9D7B-E097EBEAD06E}";
		public const string Security = "{551E7C63-4CE7-41D6-ADF6-F6D2CA5E1554}";
		public const string OfficeUsers = "{85EB864B-EC84-4A71-9875-6975009E9937}";
		public const string Phones = "{C9E909E7-143B-4041-BD38-C6907C2E468D}";
        public const string CallRecording = "{DB217E19-57F4-450C-97F9-45F5D805660C}";
        public const string Composer = "{41758BBA-26A5-4A04-88D0-766E26EE6467}";
        /// <summary>
        /// This value is written in lower case while the others use upper case, so an exact string
        /// comparison against it must use the same casing.
        /// </summary>
        public const string ImportExport = "{f3837904-a131-47f2-b4d9-b6e55c20da7c}";
		public const string DumpLogCodes = "{C207E49C-CF7B-4C3E-B907-EBBACA6DA448}";
	}
}
