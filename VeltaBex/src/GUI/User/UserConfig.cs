/*
 * Holds one user account's settings as a serializable data contract: login, contact details,
 * devices, voicemail, PIN, access profile and an enabled flag. Both parameterized constructors
 * chain to the parameterless one, which creates an empty device list and contact entry, enables
 * the account and draws a random four-digit PIN.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Security.Cryptography;

using VeltaBex.Config;
using VeltaBex.Config.Addressbook;

using GarmeNia.Encryption;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.GUI.User {
	[DataContract]
	[ConfigClass]
	public class UserConfig : EventArgs, IBaseExtensionConfig {
		private static RandomNumberGenerator rand = new RNGCryptoServiceProvider();

		public UserConfig() {
			Devices = new List<string>();
			ContactDetails = new AddressbookEntry();
			Enabled = true;

			// The generator is static and shared by every instance, so the lock keeps concurrent
			// constructors from calling GetBytes on it at the same time.
			lock (rand) {
				byte[] bytes = new byte[4];
				rand.GetBytes(bytes);
				// Maps the random 32-bit value into 1000..9998. For example, a raw value of 9000
				// gives 9000 % 8999 = 1, so the PIN is "1001".
				PINCode = (1000 + (int)(BitConverter.ToUInt32(bytes, 0) % 8999)).ToString();
			}
		}

		public UserConfig(string username, string password, string email, string accessProfileId) : this() {
			Username = username;
			Password = password;

			// Relies on the chained this() call, which has already created ContactDetails; without
			// it this assignment would hit a null reference.
			ContactDetails.BusinessEmail = email;

			AccessProfileId = accessProfileId;
		}

		public UserConfig(string username, string password, string firstName, string lastName, string email, string accessProfileId) : this() {
			Username = username;
			Password = password;

			ContactDetails.FirstName = firstName;
			ContactDetails.LastName = lastName;
			ContactDetails.BusinessEmail = email;

			AccessProfileId = accessProfileId;
		}

		[DataMember]
		[Required]
		[StringLength(200)]
		public string ID {
			// ID has no storage of its own: reading or writing it goes through Username, so the
			// two serialized members always carry the same value.
			get {
				return Username;
			}
			set {
				Username = value;
			}
		}

		[DataMember]
		public AddressbookEntry ContactDetails { get; set; }

		[DataMember]
		public string Username { get; set; }

		[DataMember]
		[Encrypt]
		public string Password { get; set; }

		[DataMember]
		public string PhoneNumber { get; set; }

		[DataMember]
		public List<string> Devices { get; set; }

		[DataMember]
		public string VoiceMail { get; set; }

		[DataMember]
		public string PINCode { get; set; }

		/// <summary>
		/// The Id of the AccessProfile this user is member of
		/// </summary>
		[DataMember]
		public string AccessProfileId { get; set; }

		/// <summary>
		/// Determinates whether the user account is enabled or disabled
		/// </summary>
		[DataMember]
		public bool Enabled { get; set; }
	}
}
