/*
 * Chooses between GSM 7-bit and UCS2 for a message text, then cuts the text into SMS-sized pieces
 * for the chosen encoding. DecideDataCoding's encoding and output text are meant to be passed to
 * GetSegmentedUserText.
 */
using System.Collections.Generic;

namespace BrireRex.Drivers.Common
{

    using Encodings = ozEncoding.ozEncoding;


	/// <summary>
    /// Handles the Short Message charset encodings
	/// </summary>
    class DataCodingHandler
    {
        public static SmsCharsetEncoding DecideDataCoding(string userData, out string encodedText)
        {
            int percent;
			// The GSM 7-bit encoder also reports a percent value through its out parameter. Only
			// that value decides the encoding.
			encodedText = Encodings.GSM7bit.GetEncodedString(userData, out percent);
			
			// For these two values, the encoder output is discarded and the untouched input is
			// returned with UCS2.
			if (percent == 2 || percent == 1)
			{
				encodedText = userData;
				return SmsCharsetEncoding.UCS2;
			}

			return SmsCharsetEncoding.GSM7Bit;
        }

        /// <summary>
        /// Calculates the num of segments that the original <paramref name="encodedText"/> must be divided into.
        /// </summary>
        /// <param name="encodedText"></param>
        /// <param name="usedEncoding"></param>
        /// <returns></returns>
        public static List<string> GetSegmentedUserText(string encodedText, SmsCharsetEncoding usedEncoding)
        {
            List<string> result = new List<string>();

            if (usedEncoding == SmsCharsetEncoding.GSM7Bit)
            {
                // For example, 320 characters give pieces of 152, 152 and 16. After the last piece
                // the step becomes 0, and the loop ends once i reaches the length.
                if (encodedText.Length <= 160)
                {
                    result.Add(encodedText);
                }
                else
                {
                    int startIndex = 152;
                    for (int i = 0; i < encodedText.Length; )
                    {
                        result.Add(encodedText.Substring(i, startIndex));
                        i += startIndex;
                        if ((encodedText.Length - i) < 152)
                            startIndex = encodedText.Length - i;
                    }
                }
            }
            else if (usedEncoding == SmsCharsetEncoding.UCS2)
            {
                // The same scheme as for GSM 7-bit, with limits of 70 and 67. For example, 140
                // characters give pieces of 67, 67 and 6.
                if (encodedText.Length <= 70)
                {
                    result.Add(encodedText);
                }
                else
                {
                    int startIndex = 67;
                    for (int i = 0; i < encodedText.Length; )
                    {
                        result.Add(encodedText.Substring(i, startIndex));
                        i += startIndex;
                        if ((encodedText.Length - i) < 67)
                            startIndex = encodedText.Length - i;
                    }
                }
            }

            // Any other encoding value yields an empty list.
            return result;

        }
    }
}
