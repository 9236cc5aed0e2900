/*
 * Holds a serializable set of permission flags for a token, together with a random ID and an
 * absolute expiry time. Every constructor first fills the flags and the lifetime in Expires, then
 * calls GenerateId and then SetExpirationTime, so ExpirationDate is computed from the Expires
 * value just set. Callers can later replace the ID or recompute the expiry, and each recompute
 * counts from the current local time rather than from creation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.Config.SecurityToken
{
    [DataContract]
    [ConfigClass]
    public class SecurityToken : EventArgs
    {
        /// <summary>
        /// Lifetime in seconds: 24 * 60 * 60 = 86400, which is one day.
        /// </summary>
        public const int DefaultExpiration = 86400; //amount of seconds in one day
        /// <summary>
        /// Sentinel value for Expires; SetExpirationTime turns it into a five-year lifetime instead
        /// of a negative span.
        /// </summary>
        public const int InfiniteExpiration = -1;

        [DataMember]
        public string ID { get; private set; }

        [DataMember]
        public DateTime ExpirationDate { get; private set; }

        [DataMember]
        public bool AllowMessageSending { get; private set; }

        [DataMember]
        public bool AllowIncomingCalls { get; private set; }

        [DataMember]
        public bool AllowInternalOutgoingCalls { get; private set; }

        [DataMember]
        public bool AllowExternalOutgoingCalls { get; private set; }

        [DataMember]
        public bool AllowSessionModification { get; private set; }

        [DataMember]
        public bool AllowInformationQueries { get; private set; }

        [DataMember]
        public bool AllAddressbookProviders { get; private set; }

        [DataMember]
        public int Expires { get; private set; }

        [DataMember]
        [XmlArrayItemAttribute("Provider", typeof(string))]
        [XmlArrayAttribute("AllowedAddressbookProviders")]
        public List<string> AllowedAddressbookProviderIds { get; private set; }

        /// <summary>
        /// Incoming calls and internal outgoing calls are allowed and everything else is denied,
        /// with a one-day lifetime; AllAddressbookProviders stays false.
        /// </summary>
        public SecurityToken()
        {
            AllowMessageSending = false;
            AllowIncomingCalls = true;
            AllowInternalOutgoingCalls = true;
            AllowExternalOutgoingCalls = false;
            AllowSessionModification = false;
            AllowInformationQueries = false;
            Expires = DefaultExpiration;
            AllowedAddressbookProviderIds = new List<string>();
            GenerateId();
            SetExpirationTime();
        }

        public SecurityToken(bool allowMessageSending,
            bool allowIcomingCalls,
            bool allowInternalOutgoingCalls,
            bool allowExternalOutgoingCalls,
            bool allowSessionModification,
            bool allowInformationQueries,
            int expires, List<string> allowedAddressbookProviders)
        {
            AllowMessageSending = allowMessageSending;
            AllowIncomingCalls = allowIcomingCalls;
            AllowInternalOutgoingCalls = allowInternalOutgoingCalls;
            AllowExternalOutgoingCalls = allowExternalOutgoingCalls;
            AllowSessionModification = allowSessionModification;
            AllowInformationQueries = allowInformationQueries;
            // Keeps the caller's list instance, so later changes to that list show here; a null
            // argument leaves the property null.
            AllowedAddressbookProviderIds = allowedAddressbookProviders;
            Expires = expires;
            GenerateId();
            SetExpirationTime();
        }

        public SecurityToken(bool allowMessageSending,
            bool allowIcomingCalls,
            bool allowInternalOutgoingCalls,
            bool allowExternalOutgoingCalls,
            bool allowSessionModification,
            bool allowInformationQueries,
            int expires, bool allProviders): this(allowMessageSending, allowIcomingCalls, allowInternalOutgoingCalls,
            allowExternalOutgoingCalls, allowSessionModification, allowInformationQueries, expires,
            new List<string>())
        {
            // Set after the chained constructor has run; the other constructors leave it false.
            AllAddressbookProviders = allProviders;
        }

        public void GenerateId(String id = null)
        {
            // A null id gets a fresh one: the GUID's 16 bytes encode to 24 Base64 characters
            // ending in "==", and the regex strips '=', '+' and '/', leaving at most 22 letters
            // and digits. A supplied id is stored as is.
            ID = id ?? (Regex.Replace(Convert.ToBase64String(Guid.NewGuid().ToByteArray()), "[^a-zA-Z0-9 -]", ""));
        }

        public void SetExpirationTime()
        {
            // Example: Expires 86400 gives one day, -1 gives 365 * 5 = 1825 days, and 0 gives the
            // current time; any other negative value gives a time in the past.
            SetExpirationTime(Expires == InfiniteExpiration ? TimeSpan.FromDays(365 * 5) : TimeSpan.FromSeconds(Expires));
        }

        public void SetExpirationTime(TimeSpan expirationTime)
        {
            // Uses local time, so anything compared against ExpirationDate must also be local
            // time.
            ExpirationDate = DateTime.Now.Add(expirationTime);
        }
    }
}
