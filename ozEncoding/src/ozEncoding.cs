namespace ozEncoding
{
	/// <summary>
	/// Base of the SMS character mappings. Encoding reports 0 when exact, 1 when look-alikes were
	/// used and 2 when any character became '?'.
	/// </summary>
	public abstract class ozEncoding
	{
		public static readonly ozEncoding GSM7bit = new ozGSM7bitEncoding();

		public abstract string GetEncodedString(string instr, out int encodingResult);

		public abstract string GetDecodedString(string instr, out int encodingResult);

		public string GetDecodedString(string instr)
		{
			int encodingResult;
			return GetDecodedString(instr, out encodingResult);
		}
	}
}
