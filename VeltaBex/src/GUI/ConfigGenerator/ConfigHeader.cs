using System.Runtime.Serialization;

namespace VeltaBex.GUI.ConfigGenerator
{
	/// <summary>
	/// Header of ConfigForm
	/// </summary>
	[DataContract]
	public class ConfigHeader
	{
		/// <summary>
		/// Title of ConfigFrom, which will be displayed as a frame title.
		/// </summary>
		[DataMember]
		public string HeaderLabel { get; set; }

		/// <summary>
		/// Image of ConfigFrom, which will be displayed
		/// </summary>
		[DataMember]
		public string HeaderImage { get; set; }

		/// <summary>
		/// Creates a new instance of config page
		/// </summary>
		/// <param name="headerLabel">Title of the page, which will be displayed as a frame title</param>
		/// <param name="headerImage">Image of the page</param>
		public ConfigHeader(string headerLabel, string headerImage = null)
		{
			HeaderLabel = headerLabel;
			// Stored as empty rather than null, so serialised headers always carry a string.
			HeaderImage = headerImage ?? string.Empty;
		}
	}
}
