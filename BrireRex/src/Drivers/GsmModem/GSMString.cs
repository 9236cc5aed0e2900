/*
 * Holds the control characters used in GSM modem AT traffic, plus two static helpers that trim
 * phone numbers and strings.
 */
namespace BrireRex.Drivers.GsmModem
{
    class GSMString
    {
        public const char CommandEnd = '\u001A';
        public const char Abort = '\u001B';
        public const char Cr = '\r';
        public const char Lf = '\n';
        public const char Sp = ' ';
        public const char Tab = '\t';
        public const char Lt = '<';
        public const char Gt = '>';

        /// <summary>
        /// Keeps only the last six characters, so "+44555123456" gives "123456"; strings of six or
        /// fewer characters come back unchanged.
        /// </summary>
        public static string GetPhoneNumLast6Digits(string phonenum)
        {
            if(phonenum.Length>6)
            {
                return phonenum.Substring(phonenum.Length - 6);
            }
 	        return phonenum;
        }

        /// <summary>
        /// Drops the first len characters and returns the rest, so "ABCDEF" with 2 gives "CDEF". A
        /// len equal to the length gives an empty string, and a larger len returns "" early.
        /// </summary>
        public static string GetFront(string source, int len)
        {
            if (len > source.Length)
            {
                return "";
            }
            else
            {
                return source.Substring(len, source.Length - len);
            }
        }

    }
}
