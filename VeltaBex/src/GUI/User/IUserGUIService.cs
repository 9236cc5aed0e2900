/*
 * User management contract on top of the detailed entity service. It covers creating users for an
 * extension, paged user listings, device binding, reserved-name checks and looking up a user's
 * extensions.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel;
using EltaTor;
using EltaTor.Templates.Grid;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.Extension;


namespace VeltaBex.GUI.User
{
	[ServiceContract]
	public interface IUserGUIService : IEntityConfigDetailsGUIService < UserConfig >
	{
		/// <summary>
		/// userName defaults to null, so only the extension id is required.
		/// </summary>
		[OperationContract]
		void CreateUser ( string extensionId , string userName = null ) ;

		[OperationContract]
		GUIUserInfoResult GetUserInfos ( int pageID , int rowPerPage , string orderBy , OrderDirection orderDir , SearchCriteria < UserConfig > searchCriteria ) ;

		[OperationContract]
		bool AddDevice ( string username , string deviceId ) ;

		[OperationContract]
		bool RemoveDevice ( string username , string deviceId ) ;

        [OperationContract]
	    bool IsReservedPhoneNumber(string id);

        [OperationContract]
	    bool IsReservedUser(string username);

        /// <summary>
        /// criterium defaults to null. The paging and order arguments follow the same pattern as
        /// the other paged calls.
        /// </summary>
        [OperationContract]
        ExtensionInfoResult GetExtensionByUser ( string userame , int pageIndex , int itemsPerPage , string orderBy , string direction , string criterium = null );

		[OperationContract]
		List<ExtensionInfo> GetUserExtensions ( List < string > ids ) ;
	}
}
