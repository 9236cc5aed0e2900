using System.Runtime.Serialization;

namespace CalroLor
{
	/// <summary>
	/// Represents the number of messages with communication number
	/// </summary>
	public class SentMessageLocalExtension
	{
		/// <summary>
		/// This class lacks DataContract, so under DataContractSerializer these DataMember
		/// attributes are ignored and all public fields serialize by default.
		/// </summary>
		[DataMember]
		public int NumberOfSentMessages;
		/// <summary>
		/// The misspelled name is the serialized member name; correcting it changes the wire
		/// format.
		/// </summary>
		[DataMember]
		public string LocalExtensoinName;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public SentMessageLocalExtension()
		{
		}

		/// <summary>
		/// New Sent Message Local Extension object with given number of sent emails and local extension
		/// </summary>
		/// <param name="numberOfSentMessages">Number of sent message</param>
		/// <param name="localExtensoinName">Local Extension Name</param>
		public SentMessageLocalExtension(int numberOfSentMessages, string localExtensoinName)
		{
			LocalExtensoinName = localExtensoinName;
			NumberOfSentMessages = numberOfSentMessages;
		}


	}

}
