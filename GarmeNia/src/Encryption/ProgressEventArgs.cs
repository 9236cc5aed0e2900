using System;

namespace GarmeNia.Encryption
{
	/// <summary>
	/// Argument returned with the progress event holding the current percentage to be converted
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		/// <summary>
		/// Stored as passed; no clamping to a 0–100 range is done.
		/// </summary>
		public double Percent { get; private set; }

		public ProgressEventArgs(double percent)
		{
			Percent = percent;
		}
	}
}
