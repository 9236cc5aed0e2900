namespace GarmeNia.Http
{
	/// <summary>
	/// Расширяет енумератор ContentTypes
	/// </summary>
	public static class HttpContentTypesEx
	{
		/// <summary>
		/// Converts this ContentTypes seletion to a HTTP header in string format.
		/// </summary>
		/// <param name="type">ContentTypes selection</param>
		/// <returns>String output result of the content type http header</returns>
		public static string AsString(this ContentTypes type)
		{
			switch (type)
			{
				case ContentTypes.XML:
					return "application/xml";
				case ContentTypes.WWWFormUrlencoded:
					return "application/x-www-form-urlencoded";
				case ContentTypes.Plain:
					return "text/plain";
				default:
					// Any other enum value yields an empty string, so callers must handle an empty
					// header value.
					return "";
			}
		}

		/// <summary>
		/// Converts a string of the content type to ContentTypes enum
		/// </summary>
		/// <param name="content">"content type string"</param>
		/// <returns>ContentTypes enum</returns>
		public static ContentTypes FromString(string content)
		{
			// Matching is exact and case-sensitive. A value such as "text/xml; charset=utf-8" or
			// different casing falls through.
			if (content == "application/xml")
				return ContentTypes.XML;
			if (content == "application/x-www-form-urlencoded")
				return ContentTypes.WWWFormUrlencoded;
			if (content == "text/plain")
				return ContentTypes.Plain;
			// Unknown and null input map to Plain, so round-tripping an unmapped enum value
			// through AsString and FromString gives Plain.
			return ContentTypes.Plain;
		}
	}
}
