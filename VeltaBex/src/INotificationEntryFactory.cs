/*
 * Creates notification entries for inbound or outbound calls and messages, each tied to the id
 * passed in.
 */
using EltaTor . Templates . Notifications ;
namespace VeltaBex . GUI . Notifications
{
	public interface INotificationEntryFactory
	{
		NotificationEntry CreateOutboundCallEntry ( string id ) ;

		NotificationEntry CreateInboundCallEntry ( string id ) ;

		NotificationEntry CreateInboundMessageEntry ( string id ) ;

		NotificationEntry CreateOutboundMessageEntry ( string id ) ;
	}
}
