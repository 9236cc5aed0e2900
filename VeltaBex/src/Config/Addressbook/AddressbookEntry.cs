/*
 * Contact record stored as a MongoDB entity. The five phone setters pass input through
 * PreparePhoneNumber before storing it. FullName, Email, PhoneNumber and Address are computed on
 * each read and excluded from XML and config output.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GarmeNia.DAO;
using GarmeNia.Settings.Attributes;
using System.Linq;
using GarmeNia.Util;

namespace VeltaBex.Config.Addressbook {
    [Serializable, DataContract, ConfigClass]
	public class AddressbookEntry : MongoDBEntity {
        [XmlIgnore, DataMember] private string businessTel;
        [XmlIgnore, DataMember] private string homeTel;
        [XmlIgnore, DataMember] private string otherTel;
        [XmlIgnore, DataMember] private string mobileTel;
        [XmlIgnore, DataMember] private string fax;

        [XmlIgnore][ConfigIgnoreField]
        public string FullName {
            // Null names count as empty, so a first name alone gets a trailing space and two nulls
            // give a single space.
            get { return FirstName + " " + LastName; }
        }
    
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string Company { get; set; }
        [DataMember]
        public string Extra { get; set; }

        [XmlIgnore, DataMember] public string ProviderId { get; set; }
        [XmlIgnore, DataMember] public string ProviderName { get; set; }

        [DataMember]
        public string BusinessTel {
            get { return businessTel; }
            // Each phone setter keeps digits and a leading '+' only, e.g. "+1 (555) 010-2030"
            // becomes "+15550102030". Null stays null, and a value with no digits becomes "".
            set { businessTel = PreparePhoneNumber(value); }
		}
        [DataMember]
        public string HomeTel {
            get { return homeTel; }
            set { homeTel = PreparePhoneNumber(value); }
        }
        [DataMember]
        public string OtherTel {
            get { return otherTel; }
            set { otherTel = PreparePhoneNumber(value); }
        }
        [DataMember]
        public string MobileTel {
            get { return mobileTel; }
            set { mobileTel = PreparePhoneNumber(value); }
        }
        [DataMember]
		public string Fax {
            get { return fax; }
            set { fax = PreparePhoneNumber(value); }
        }

        [XmlIgnore][ConfigIgnoreField]
        public string Email {
            // First non-empty of business, home and other email, or null.
            get { return GetFirstNonEmpty(BusinessEmail, HomeEmail, OtherEmail); }
        }
        [DataMember]
        public string BusinessEmail { get; set; }
        [DataMember]
        public string HomeEmail { get; set; }
        [DataMember]
        public string OtherEmail { get; set; }


        [XmlIgnore][ConfigIgnoreField]
        public string PhoneNumber {
            // Priority is business, mobile, home, then other; with BusinessTel "" and MobileTel
            // "123" this returns "123".
            get { return GetFirstNonEmpty(BusinessTel, MobileTel, HomeTel, OtherTel); }
        }
        [XmlIgnore][ConfigIgnoreField]
        public string Address {
            get { return GetFirstNonEmpty(BusinessAddress, HomeAddress, OtherAddress); }
        }
        [DataMember]
        public string BusinessAddress { get; set; }
        [DataMember]
        public string HomeAddress { get; set; }
	    [DataMember]
	    public string OtherAddress { get; set; }

        public AddressbookEntry() {}

	    /// <summary>
	    /// Scans in argument order and returns the first value that is neither null nor empty, or
	    /// null when none qualifies.
	    /// </summary>
	    private string GetFirstNonEmpty(params string[] strings) {
            foreach (var value in strings) {
                if (!string.IsNullOrEmpty(value)) {
                    return value;
                }
            }
            return null;
        }

        private string PreparePhoneNumber(string phoneNumber) {
            if (phoneNumber == null)
                return phoneNumber;
            // Only the ASCII digits 0 to 9 and a leading '+' of an international number are
            // kept; all other characters are removed.
            var digits = new string(phoneNumber.Where(c => "0123456789".Contains(c)).ToArray());
            // The '+' test ignores leading spaces, so " +44 20" gives "+4420". A '+' anywhere else
            // is dropped, so "00+1" gives "001".
            return digits.Length > 0 && phoneNumber.TrimStart().StartsWith("+") ? "+" + digits : digits;
        }
	}
}
