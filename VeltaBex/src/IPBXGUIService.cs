/*
 * Main WCF contract behind the PBX GUI. It groups extension and outside-line listings, call
 * history, logs, port checks, notifications, numbering and system switches such as log level,
 * learning mode and TLS. Paged calls share one pattern: page index, page size, an order column and
 * direction as strings, and a search criteria object.
 */
using System;
using System . Collections . Generic ;
using System . ServiceModel ;
using System.ComponentModel.DataAnnotations;
using VeltaBex . CallHistory ;
using VeltaBex . Config . TimeProfiles ;
using VeltaBex . GUI . Extension ;
using GarmeNia . Util . Log ;
using EltaTor ;
using EltaTor . Templates . Notifications ;
using Ozeki . Media.Ozr;
using Ozeki.VoIP;
using VeltaBex.Helpers;
using VeltaBex.Config.User;

namespace VeltaBex . GUI
{
	[ServiceContract]
	public interface IPBXGUIService
	{
		/// <summary>
		/// searchCriteria defaults to null, so listing without a filter needs only the paging and
		/// order arguments.
		/// </summary>
		[OperationContract]
		ExtensionInfoResult GetExtensionInfos ( int pageIndex , int itemsPerPage , string orderBy , string direction , SearchCriteria < ExtensionInfo > searchCriteria = null ) ;
		[OperationContract]
		void DeleteExtensions ( string [ ] ids , bool isRemoveRules ) ;
		/// <summary>
		/// Same signature as GetExtensionInfos, returning an ExtensionInfoResult for outside lines.
		/// </summary>
		[OperationContract]
		ExtensionInfoResult GetOutsideLines ( int pageIndex , int itemsPerPage , string orderBy , string direction , SearchCriteria < ExtensionInfo > searchCriteria = null ) ;
		[OperationContract]
		List < ExtensionInfo > GetExtensionsByType ( ExtensionType extensionType ) ;
		[OperationContract]
		ExtensionInfo GetExtensionInfo ( string id ) ;
		[OperationContract]
		List < TimeProfile > GetTimeProfiles ( ) ;
		[OperationContract]
		PageResult < CallHistoryEntry > GetCallHistoryInfos ( int pageIndex , int itemsPerPage , string orderBy , string direction , SearchCriteria < CallHistoryEntry > searchCriteria ) ;

		[OperationContract]
		List < CallHistoryEntry > GetMainActiveCalls ( ) ;

		/// <summary>
		/// Returns a string rather than an entry for one id under the given criteria.
		/// </summary>
		[OperationContract]
		string GetCallHistoryInfo ( string id , SearchCriteria < CallHistoryEntry > criteria ) ;
		[OperationContract]
		DateTime GetLastCallDateTime ( string id ) ;

		[OperationContract]
		void CloseSession ( string id ) ;

		/// <summary>
		/// Wider than IHistoryService.GetLogEntries: it adds showLoggerName and orientation between
		/// the paging and aggregateLog arguments.
		/// </summary>
		[OperationContract]
		LogEntry [ ] GetLogEntries ( string loggerName , string logLevel , string searchMessage , DateTime? fromDate , int limit , int currentPage , bool showLoggerName , string orientation , bool aggregateLog ) ;

		/// <summary>
		/// rowCount sets how many lines are asked for from the file log of loggerName.
		/// </summary>
		[OperationContract]
		IEnumerable < string > GetFileLogEntries ( string loggerName , int rowCount ) ;
		[OperationContract]
		string GetInstallDirecoryLocation ( ) ;

		[OperationContract]
		ExtensionGUIStatus GetStatus ( string id ) ;

		/// <summary>
		/// GetAllUsedPorts takes no argument, while GetUsedPorts narrows the result by config
		/// section name.
		/// </summary>
		[OperationContract]
		List < PortInfo > GetAllUsedPorts ( ) ;
		
		[OperationContract]
		List < PortInfo > GetUsedPorts ( string configSection ) ;

		[OperationContract]
		void RestartWebServer ( ) ;

		/// <summary>
		/// Answers whether the given port number is free.
		/// </summary>
		[OperationContract]
		bool PortIsAvailable ( int port ) ;

		[OperationContract]
		List < NotificationEntry > GetNotifications ( ) ;

		/// <summary>
		/// The three notification filter methods act per owner id. They hide one notification for
		/// good, filter a list against the hidden set, or clear an owner's filters.
		/// </summary>
		[OperationContract]
		void PermanentlyHideGuiNotificatin ( string owerId , NotificationIds notificationId ) ;

		[OperationContract]
		List< NotificationEntry > FilterHiddenNotifications ( string ownerId , List < NotificationEntry > currentList ) ;

		[OperationContract]
		void RemoveNotificationFilters ( string ownerId ) ;

		/// <summary>
		/// Same lookup as INumberingService.GetFirstAvailableID, but the direction has no default
		/// here.
		/// </summary>
		[OperationContract]
		string GetFirstAvailableID ( NumberAllocateDirection top ) ;

		[OperationContract]
		SIPClientInfo GetSIPClientInfo ( string id ) ;

		[OperationContract]
		LogLevel GetSystemLogLevel ( ) ;

		[OperationContract]
		void DisableNetworkCapturing ( ) ;

		[OperationContract]
		void SetDefaultSystemLogLevel ( ) ;

		[OperationContract]
		void DisableLearningMode ( ) ;

		[OperationContract]
		void SendEnableDisableNotification ( string id , bool state , string userName ) ;

		[OperationContract]
		bool IsReservedId ( string id ) ;

		[OperationContract]
		UserDetailsConfig GetInstallationDetails();

	    [OperationContract]
	    bool IsOutsideLine(string displayName);

        [OperationContract]
        void EnableTLS();
    }
}
