/*
 * Lists the parts of a SIP message that can be read, each named as header and field, with Display
 * names in dotted Header.Field form. Member names turn dots into underscores and drop hyphens, so
 * P-Asserted-Identity.User becomes PAssertedIdentity_User.
 */
using System . Collections . Generic ;
using System . ComponentModel . DataAnnotations ;
using System . Linq ;
namespace VeltaBex . Config . SIP
{
	public enum SIPHeaderPart
	{
		[Display(Name = "Request-URI.User")]
		RequestUri_User,
		[Display(Name = "Request-URI.Host")]
		RequestUri_Host,
		[Display(Name = "Contact.User")]
		Contact_User,
		[Display(Name = "Contact.Host")]
		Contact_Host,
		[Display(Name = "To.DisplayName")]
		To_DisplayName,
		[Display(Name = "To.User")]
		To_User,
		[Display(Name = "To.Host")]
		To_Host,
		[Display(Name = "From.DisplayName")]
		From_DisplayName,
		[Display(Name = "From.User")]
		From_User,
		[Display(Name = "From.Host")]
		From_Host,
		/// <summary>
		/// Remote-Party-ID parts are split into called and calling party, each with display name,
		/// user and host.
		/// </summary>
		[Display(Name = "RemotePartyID.CalledParty.DisplayName")]
		RemotePartyID_CalledParty_DisplayName,
		[Display(Name = "RemotePartyID.CalledParty.User")]
		RemotePartyID_CalledParty_User,
		[Display(Name = "RemotePartyID.CalledParty.Host")]
		RemotePartyID_CalledParty_Host,
		[Display(Name = "RemotePartyID.CallingParty.DisplayName")]
		RemotePartyID_CallingParty_DisplayName,
		[Display(Name = "RemotePartyID.CallingParty.User")]
		RemotePartyID_CallingParty_User,
		[Display(Name = "RemotePartyID.CallingParty.Host")]
		RemotePartyID_CallingParty_Host,
		[Display(Name = "P-Asserted-Identity.DisplayName")]
		PAssertedIdentity_DisplayName,
		[Display(Name = "P-Asserted-Identity.User")]
		PAssertedIdentity_User,
		[Display(Name = "P-Asserted-Identity.Host")]
		PAssertedIdentity_Host,
		/// <summary>
		/// User-Agent is the one entry naming a whole header, with no field part.
		/// </summary>
		[Display(Name = "User-Agent")]
		UserAgent
	}
}
