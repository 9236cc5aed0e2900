/*
 * Chooses how a PSTN device connects. In SIPClient mode it registers with the SIP account. In
 * SIPTrunk mode it does not register, is reached at a fixed IP address, and uses the account only
 * for authentication.
 */
using System . Collections . Generic ;
using System . ComponentModel . DataAnnotations ;
using System . Linq ;
using System . Runtime . Serialization ;
namespace VeltaBex . Config . SIPTrunk
{
	[DataContract]
	public enum PSTNMode
	{
		/// <summary>
		/// SIPClient is 0, so it is the default value.
		/// </summary>
		[EnumMember]
		[Display ( Name = "This PSTN device operates in SIP client mode (it will register)" , Description = "Configure the PSTN device to use this SIP account below to register. Make outbound and receive inbound calls through the IP address published by the PSTN device during registration." )]
		SIPClient ,
		[EnumMember]
		[Display ( Name = "This PSTN device operates in SIP trunk mode (it will NOT register)" , Description = "The PSTN device operates on the IP address below. Make outbound and receive inbound calls through the IP address and use the SIP account details for authentication." )]
		SIPTrunk
	}
}
