using System;

namespace GarmeNia.Http.Context
{
	/// <summary>
	/// A Http result object for determining how the operation went. Can be successful or failed
	/// </summary>
	public class HttpSendResult : EventArgs
	{
		/// <summary>
		/// Result of operation. Can be success or failure
		/// </summary>
		public HttpSendStatus Status { get; private set; }

		/// <summary>
		/// Human readable summary of result of what happened.
		/// </summary>
		public string Message { get; private set; }

		/// <summary>
		/// The message defaults to empty, so ToString then yields "Status: " with nothing after the
		/// colon.
		/// </summary>
		public HttpSendResult(HttpSendStatus codeType, string message = "")
		{
			Status = codeType;
			Message = message;
		}

		public override string ToString()
		{
			return string.Format("{0}: {1}", Status, Message);
		}
	}
}
