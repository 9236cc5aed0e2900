/*
 * Parses the text of one SIP message into its start-line values, the headers that share a name
 * with a property, and the first SDP media port. Parse creates an instance, whose constructor runs
 * the one-time Init that caches the public property names by reflection. The first line sets
 * either the response code and text or the request method, and each later line is matched to a
 * property by its header name. The first line shaped like "x=..." hands the rest of the message to
 * the SDP scan and ends header parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;

namespace ZenvoNo.Log
{
    internal class PacketMessageInfo
    {
        
        /// <summary>
        /// For "SIP/2.0 486 Busy Here" group 1 is 486 and group 2 only "Busy", since \w+ stops at
        /// the space.
        /// </summary>
        private const string sipMessageTypeRegex = @"SIP/2.0 (\d+) (\w+)";
        /// <summary>
        /// "m=audio 49170 RTP/AVP 0" gives port 49170.
        /// </summary>
        private const string sdpPortRegex = @"m=\w+ (\d+).*?";

        private const string SipIndicator = "SIP/2.0";

        private static string[] sipMessageProperties;
        private static Type sipMessageType;

        public string Method { get; private set; }

        public int ResponseCode { get; private set; }

        public string ResponseText { get; private set; }

        public string Via { get; private set; }
        
        public string From { get; private set; }
        
        public string To { get; private set; }

        public string CallId { get; private set; }

        public string UserAgent { get; private set; }
        
        public string Contact { get; private set; }
        
        public string ContentType { get; private set; }
        
        public int ContentLength { get; private set; }
        
        public int MediaDescriptionPort { get; private set; }

        public int CorrespondingRtpPort { get; set; }

        public string CorrespondingRtpAddress { get; set; }

        private PacketMessageInfo()
        {
            Init();
        }

        public static PacketMessageInfo Parse(string sipMessageStr)
        {
            return InternalParse(sipMessageStr);
        }
        
        private static int initialized = 0;

        private static void Init()
        {

            // Only the first caller finds 0 here and fills the reflection cache; every later call
            // returns at once.
            if (Interlocked.Exchange(ref initialized, 1) != 0)
            {
                return;
            }

            PacketMessageInfo.sipMessageType = typeof(PacketMessageInfo);
            PacketMessageInfo.sipMessageProperties = PacketMessageInfo.sipMessageType
                .GetProperties().Select(prop => prop.Name).ToArray();
        }

        private static PacketMessageInfo InternalParse(string sipMessageStr)
        {
            // Created before any header is parsed so that its constructor has run Init and filled
            // sipMessageProperties, which ParseSipMessageLine reads.
            var packetMessage = new PacketMessageInfo();
            // Splitting on both '\r' and '\n' leaves an empty entry between each CR and LF; these
            // reach ParseSipMessageLine and are skipped there because they hold no colon.
            var sipMessageParts = sipMessageStr.Split(new char[] { '\r', '\n' });
            // A response starts with "SIP/2.0" and a request line ends with it; a message whose
            // first line holds neither gives null.
            if (sipMessageParts.Length == 0 || !sipMessageParts[0].Contains(SipIndicator))
            {
                return null;
            }

            for (int i = 0; i < sipMessageParts.Length; i++)
            {
                if (i == 0)
                {
                    if (sipMessageParts[i].StartsWith(SipIndicator))
                    {
                        var regex = new Regex(sipMessageTypeRegex);
                        var match = regex.Match(sipMessageParts[i]);
                        if (match.Success)
                        {
                            if (match.Groups.Count > 2)
                            {
                                packetMessage.ResponseCode = int.Parse(match.Groups[1].ToString());
                                packetMessage.ResponseText = match.Groups[2].ToString();
                            }
                        }
                    }
                    else
                    {
                        // "INVITE sip:bob@host SIP/2.0" gives the method "INVITE".
                        packetMessage.Method = sipMessageParts[i].Split(new[] { ' ' })[0];
                    }
                }
                else if(sipMessageParts[i].IndexOf("=", System.StringComparison.Ordinal) == 1)
                {
                    // A second character of '=', as in "v=0", marks the SDP body; the scan starts
                    // on the following line.
                    ParseSdpProperties(sipMessageParts, ++i, packetMessage);
                    break;
                }
                else
                {
                    ParseSipMessageLine(sipMessageParts[i], packetMessage);
                }

            }
            
            return packetMessage;
        }

        private static void ParseSipMessageLine(string str, PacketMessageInfo prop)
        {
            var parts = str.Split(new[] { ':' });
            if (parts.Length == 1)
            {
                return;
            }
            //parse SIP message part to match XXProperty
            string messageLineProperty = parts[0].ToLower().Replace("-", "");
            string propertyMatch = sipMessageProperties.FirstOrDefault(p => p.ToLower() == messageLineProperty);
            if (propertyMatch == null)
            {
                return;
            }

            try
            {
                var dataTypeProp = sipMessageType.GetProperty(propertyMatch);
                dataTypeProp.SetValue(prop, Convert.ChangeType(
                            str.Substring(str.IndexOf(":", System.StringComparison.Ordinal) + 1).Trim(), dataTypeProp.PropertyType), null);
            }
            catch
            {
            }
        }

        private static void ParseSdpProperties(IList<string> sipMessageParts, int index, PacketMessageInfo packetMessage)
        {
            for (int i = index; i < sipMessageParts.Count; i++)
            {
                // Only the first line starting with "m" is tried: a match sets the port and
                // returns, a non-match ends the scan with the port left at 0.
                if (sipMessageParts[i].StartsWith("m"))
                {
                    var regex = new Regex(sdpPortRegex);
                    var match = regex.Match(sipMessageParts[i]);
                    if (!match.Success || match.Groups.Count <= 1)
                    {
                        break;
                    }

                    packetMessage.MediaDescriptionPort = int.Parse(match.Groups[1].ToString());
                    return;
                }
            }
        }
    }
}
