using System.Runtime.Serialization;

namespace GarmeNia.Encryption
{
	/// <summary>
	/// An encryption key pair object
	/// </summary>
	[DataContract]
	public class EncryptionKeyPair
	{
		/// <summary>
		/// The public key of encryption pair. May be in either key or pem format
		/// </summary>
		[DataMember]
		public string PublicKey { get; private set; }

		/// <summary>
		/// The private key of encryption pair. May be in either key or pem format
		/// </summary>
		[DataMember]
		public string PrivateKey { get; private set; }

		/// <summary>
		/// Both keys are stored as given, in key or pem form, without any format check. Public
		/// setters are private, so the pair cannot be changed after construction.
		/// </summary>
		public EncryptionKeyPair(string publicKey, string privateKey)
		{
			PublicKey = publicKey;
			PrivateKey = privateKey;
		}
	}
}
