/*
 * Turns configured SIP mapping rules into header values for an outgoing call. A caller asks
 * GetValue for one SIPMappingField. The field is converted to a SIPHeaderPart and matched against
 * the Header of each item in Mappings. The first matching item's Property then chooses where the
 * value comes from: the item's own CustomValue, the dialed or caller address in the InviteArgs, or
 * one of the line settings stored on the mapper. SIPHeaderPartEx converts in both directions
 * between the configuration's SIPHeaderPart and the SDK's SIPMappingField, and each explicitly
 * listed value maps to its counterpart.
 */
using Ozeki.VoIP.SIP;
using Ozeki.VoIP;
using System.ComponentModel;
using GarmeNia.Settings.Attributes;
using GarmeNia.Settings;
using System.Xml.Serialization;

namespace VeltaBex.Config.SIP
{
    /// <summary>
    /// One instance serves one line: the five string properties below hold that line's settings and
    /// are read whenever a mapping asks for them, so they must be set before GetValue is called.
    /// </summary>
    public class OutboundSIPMapper : IOutboundCallHeaderMapping
    {
        /// <summary>
        /// Holds the mapping rules; when it is null, every header request yields null.
        /// </summary>
        public SIPMappingConfig Mappings { get; set; }

        /// <summary>
        /// Returned for SIPMappingProperty.OwnAddress.
        /// </summary>
        public string PBXAddress { get; set; }

        public string Username { get; set; }

        public string AuthName { get; set; }

        public string GatewayAddress { get; set; }

        /// <summary>
        /// Returned for SIPMappingProperty.ConnectionName.
        /// </summary>
        public string LineId { get; set; }

        /// <summary>
        /// Returns null when Mappings is null, when no item targets the header, or when the
        /// matching item's source value is null. For example, with the FromUser field and an item
        /// {Header = From_User, Property = CallerID}, a caller whose UserName is "1001" yields a
        /// result wrapping "1001".
        /// </summary>
        public CallHeaderMappingResult GetValue(SIPMappingField field, InviteArgs args)
        {
            if (Mappings == null)
            {
                return null;
            }

            // Items are stored with SIPHeaderPart values, so the requested field is converted
            // first to make the comparison possible.
            SIPHeaderPart part = field.ToSIPHeaderPart();
            // Items are checked in list order, so if several items target the same header, only
            // the first one counts.
            foreach (SIPMappingItem item in Mappings.Mappings)
            {
                if (item.Header == part)
                {
                    string val = GetValue(item, args);
                    // A null source value ends the search instead of trying later items for the
                    // same header.
                    if (val == null)
                    {
                        return null;
                    }

                    return new CallHeaderMappingResult(val);
                }
            }

            // No configured item targets this header, so no mapping applies.
            return null;
        }

        /// <summary>
        /// Resolves the source named by the item's Property. Call-dependent sources are read from
        /// the InviteArgs: Dialed for the called party and CallerID for the caller, using UserName
        /// for the number, Address for host:port and DisplayName for the name. Line-dependent
        /// sources are read from this mapper's properties.
        /// </summary>
        private string GetValue(SIPMappingItem mapping, InviteArgs args)
        {
            switch (mapping.Property)
            {
                case SIPMappingProperty.CustomValue:
                    return mapping.CustomValue;

                case SIPMappingProperty.CalledDisplayName:
                    return args.Dialed.DisplayName;

                case SIPMappingProperty.CalledHostPort:
                    return args.Dialed.Address;

                case SIPMappingProperty.CalledNumber:
                    return args.Dialed.UserName;

                case SIPMappingProperty.CallerDisplayName:
                    return args.CallerID.DisplayName;

                case SIPMappingProperty.CallerHostPort:
                    return args.CallerID.Address;

                case SIPMappingProperty.CallerID:
                    return args.CallerID.UserName;

                case SIPMappingProperty.AuthName:
                    return this.AuthName;

                case SIPMappingProperty.Username:
                    return this.Username;

                // The connection name is taken from LineId.
                case SIPMappingProperty.ConnectionName:
                    return this.LineId;

                case SIPMappingProperty.GatewayAddress:
                    return this.GatewayAddress;

                // The own address is taken from PBXAddress.
                case SIPMappingProperty.OwnAddress:
                    return this.PBXAddress;

                // Any property without a case here gives no value, so the header is left unmapped.
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Conversions between the configuration's header-part enum and the SDK's mapping-field enum.
    /// </summary>
    public static class SIPHeaderPartEx
    {
        /// <summary>
        /// Used by GetValue to compare a requested field with the stored items.
        /// </summary>
        public static SIPHeaderPart ToSIPHeaderPart(this SIPMappingField field)
        {
            switch (field)
            {
                case SIPMappingField.ContactHost:
                    return SIPHeaderPart.Contact_Host;
                case SIPMappingField.ContactUser:
                    return SIPHeaderPart.Contact_User;
                case SIPMappingField.FromDisplayName:
                    return SIPHeaderPart.From_DisplayName;
                case SIPMappingField.FromHost:
                    return SIPHeaderPart.From_Host;
                case SIPMappingField.FromUser:
                    return SIPHeaderPart.From_User;
                case SIPMappingField.PAssertedIdentityDisplayName:
                    return SIPHeaderPart.PAssertedIdentity_DisplayName;
                case SIPMappingField.PAssertedIdentityHost:
                    return SIPHeaderPart.PAssertedIdentity_Host;
                case SIPMappingField.PAssertedIdentityUser:
                    return SIPHeaderPart.PAssertedIdentity_User;
                case SIPMappingField.RemotePartyIDCalledPartyDisplayName:
                    return SIPHeaderPart.RemotePartyID_CalledParty_DisplayName;
                case SIPMappingField.RemotePartyIDCalledPartyHost:
                    return SIPHeaderPart.RemotePartyID_CalledParty_Host;
                case SIPMappingField.RemotePartyIDCalledPartyUser:
                    return SIPHeaderPart.RemotePartyID_CalledParty_User;
                case SIPMappingField.RemotePartyIDCallingPartyDisplayName:
                    return SIPHeaderPart.RemotePartyID_CallingParty_DisplayName;
                case SIPMappingField.RemotePartyIDCallingPartyHost:
                    return SIPHeaderPart.RemotePartyID_CallingParty_Host;
                case SIPMappingField.RemotePartyIDCallingPartyUser:
                    return SIPHeaderPart.RemotePartyID_CallingParty_User;
                case SIPMappingField.RequestUriHost:
                    return SIPHeaderPart.RequestUri_Host;
                case SIPMappingField.RequestUriUser:
                    return SIPHeaderPart.RequestUri_User;
                case SIPMappingField.ToDisplayName:
                    return SIPHeaderPart.To_DisplayName;
                case SIPMappingField.ToHost:
                    return SIPHeaderPart.To_Host;
                case SIPMappingField.ToUser:
                    return SIPHeaderPart.To_User;
                case SIPMappingField.UserAgent:
                    return SIPHeaderPart.UserAgent;
                // Any value without its own case falls back to UserAgent.
                default:
                    return SIPHeaderPart.UserAgent;
            }
        }

        /// <summary>
        /// Reverse of ToSIPHeaderPart; for each explicitly listed value, converting one way and
        /// back returns the starting value.
        /// </summary>
        public static SIPMappingField ToSIPMappingField(this SIPHeaderPart part)
        {
            switch (part)
            {
                case SIPHeaderPart.Contact_Host:
                    return SIPMappingField.ContactHost;
                case SIPHeaderPart.Contact_User:
                    return SIPMappingField.ContactUser;
                case SIPHeaderPart.From_DisplayName:
                    return SIPMappingField.FromDisplayName;
                case SIPHeaderPart.From_Host:
                    return SIPMappingField.FromHost;
                case SIPHeaderPart.From_User:
                    return SIPMappingField.FromUser;
                case SIPHeaderPart.PAssertedIdentity_DisplayName:
                    return SIPMappingField.PAssertedIdentityDisplayName;
                case SIPHeaderPart.PAssertedIdentity_Host:
                    return SIPMappingField.PAssertedIdentityHost;
                case SIPHeaderPart.PAssertedIdentity_User:
                    return SIPMappingField.PAssertedIdentityUser;
                case SIPHeaderPart.RemotePartyID_CalledParty_DisplayName:
                    return SIPMappingField.RemotePartyIDCalledPartyDisplayName;
                case SIPHeaderPart.RemotePartyID_CalledParty_Host:
                    return SIPMappingField.RemotePartyIDCalledPartyHost;
                case SIPHeaderPart.RemotePartyID_CalledParty_User:
                    return SIPMappingField.RemotePartyIDCalledPartyUser;
                case SIPHeaderPart.RemotePartyID_CallingParty_DisplayName:
                    return SIPMappingField.RemotePartyIDCallingPartyDisplayName;
                case SIPHeaderPart.RemotePartyID_CallingParty_Host:
                    return SIPMappingField.RemotePartyIDCallingPartyHost;
                case SIPHeaderPart.RemotePartyID_CallingParty_User:
                    return SIPMappingField.RemotePartyIDCallingPartyUser;
                case SIPHeaderPart.RequestUri_Host:
                    return SIPMappingField.RequestUriHost;
                case SIPHeaderPart.RequestUri_User:
                    return SIPMappingField.RequestUriUser;
                case SIPHeaderPart.To_DisplayName:
                    return SIPMappingField.ToDisplayName;
                case SIPHeaderPart.To_Host:
                    return SIPMappingField.ToHost;
                case SIPHeaderPart.To_User:
                    return SIPMappingField.ToUser;
                case SIPHeaderPart.UserAgent:
                    return SIPMappingField.UserAgent;
                // Any value without its own case falls back to UserAgent, as in the forward
                // conversion.
                default:
                    return SIPMappingField.UserAgent;
            }
        }
    }
}
