/*
 * Call properties that can be mapped, each with a display label quoting its name and saying what
 * it holds. There are no explicit values, so members number from CallerID at 0 in declared order.
 */
using System . Collections . Generic ;
using System . ComponentModel . DataAnnotations ;
using System . Linq ;
using System . Runtime . Serialization ;
namespace VeltaBex . Config . SIP
{

	public enum SIPMappingProperty
	{
		
[Display(Name = "'CallerID': the number of the caller")]
		CallerID ,
		
[Display(Name = "'CallerDisplayName': the display name of the caller")]
		CallerDisplayName ,
		
[Display(Name = "'CallerHostPort': the address of the caller")]
		CallerHostPort ,
		
[Display(Name = "'CalledNumber': the dialed number")]
		CalledNumber,
		
[Display(Name = "'CalledDisplayName': the display name for the dialed number")]
		CalledDisplayName ,
		
[Display(Name = "'CalledHostPort': the address for the dialed number")]
		CalledHostPort ,

		
[Display(Name = "'GatewayAddress': the address of the remote host")]
		GatewayAddress ,

		
[Display(Name = "'OwnAddress': the address of the PBX")]
		OwnAddress ,

		
[Display(Name = "'ConnectionName': the connection name of the outside line")]
		ConnectionName ,

		
[Display(Name = "'Username': the username of the SIP account")]
		Username ,

		
[Display(Name = "'AuthName': the auth name of the SIP account")]
		AuthName,

		
/// <summary>
/// CustomValue is the one entry not tied to a call property; it is labeled only as a custom value.
/// </summary>
[Display(Name = "Custom value")]
		CustomValue ,

/// <summary>
/// UserAgent, declared last after CustomValue, has the value 12. Inserting members earlier would
/// renumber it.
/// </summary>
[Display(Name = "'UserAgent': the User-Agent of the caller")]
		UserAgent
	}
}
