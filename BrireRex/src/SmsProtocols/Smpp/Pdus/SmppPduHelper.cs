/*
 * Reads and writes null-terminated ASCII strings in SMPP bodies, advancing a shared read index so
 * consecutive fields are parsed in order.
 */
using System;
using System.Text;
using BrireRex.Log;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    public static class SmppPduHelper
    {
        public static string GetCOctetString(byte[] data, ref int nextIndex)
        {
            // Example: the bytes 'a','b',0,'c',0 read from index 0 give "ab" and move nextIndex to
            // 3. A zero at nextIndex gives "" and moves it by one. With no terminator the result
            // is "" and nextIndex does not move.
            var nullIndex = data.FindNullcharacter(nextIndex);
            if (nullIndex != -1)
            {
                var length = nullIndex - nextIndex;
                if (length > 0)
                {
                    var datatmp = new byte[length];
                    Array.Copy(data, nextIndex, datatmp, 0, length);
                    nextIndex = nullIndex = nullIndex + 1;

                    //We are only targeting ANSI
                    return Encoding.ASCII.GetString(datatmp);
                }
                else //null character. Otherwise we could return an empty string. We are going to get rid of all empty strings.
                {
                    nextIndex = nextIndex + 1;
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        public static byte[] GetBytesFromCString(string cString)
        {
            if (string.IsNullOrEmpty(cString))
            {
                // A null or empty string still encodes as a single zero byte, so the field stays
                // present in the body.
                return new byte[1];
            }
            return Encoding.ASCII.GetBytes(cString + "\0");
        }

        public static int FindNullcharacter(this byte[] buffer, int startindex)
        {
            // A startindex equal to the buffer length is allowed and returns -1.
            if (startindex > buffer.Length)
            {
                throw new ArgumentException("Startindex must fewer than buffer length.");
            }
            for (int i = startindex; i < buffer.Length; i++)
            {
                if (buffer[i] == 0)
                {
                    return i;
                }
            }

            return -1;
        }

        public static int Find(int value)
        { 
            return -1;
        }

    }
}
