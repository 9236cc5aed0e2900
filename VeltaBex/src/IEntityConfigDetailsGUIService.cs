/*
 * Extends the generic entity CRUD contract with presentation data: logger name, titles, guide
 * link, notifications and images. Some of this is per id and some covers the whole type.
 */
using System . Collections . Generic ;
using System . ServiceModel ;
using EltaTor . Templates . Notifications ;
namespace VeltaBex . GUI . Abstract
{
	[ServiceContract]
	public interface IEntityConfigDetailsGUIService < T > : IEntityConfigGUIService < T >
	{
		[OperationContract]
		string GetLoggerName ( string id ) ;

		[OperationContract]
		string GetMainTitle ( ) ;

		[OperationContract]
		string GetLongDescription ( ) ;

		[OperationContract]
		string GetConfigGuideUrl ( ) ;

		[OperationContract]
		List < NotificationEntry > GetNotifications ( string id ) ;

		[OperationContract]
		string GetBasicImage ( ) ;

		[OperationContract]
		string GetStatusImage ( string id ) ;
	}
}
