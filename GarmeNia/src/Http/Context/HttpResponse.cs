using System;
using System.Collections.Specialized;

namespace GarmeNia.Http.Context
{
	/// <summary>
	/// Sends information back from the Http send action as a result
	/// </summary>
	public class HttpResponse : EventArgs
	{
		/// <summary>
		/// Data provided from the HTTP response stream
		/// </summary>
		public string Data { get; private set; }

		/// <summary>
		/// HTTP status code from the server
		/// </summary>
		public int StatusCode { get; private set; }

		/// <summary>
		/// Human readable HTTP status code from the server
		/// </summary>
		public string StatusDescription { get; private set; }

		/// <summary>
		/// Name Value collection of headers
		/// </summary>
		public NameValueCollection HttpHeaders { get; private set; }

		/// <summary>
		/// Values are stored as given, with no null checks, so Data and HttpHeaders are null
		/// whenever the caller passes null. As EventArgs, this object can be raised as an event
		/// payload.
		/// </summary>
		public HttpResponse(int statusCode, string statusDescription, NameValueCollection httpHeaders, string data)
		{
			StatusCode = statusCode;
			StatusDescription = statusDescription;
			HttpHeaders = httpHeaders;
			Data = data;
		}
	}
}
