/*
 * WCF contract for reading, paging, editing and saving dial plan rules, plus the filter and
 * save-result enums its callers use.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using VeltaBex.Config.DialPlan;

namespace VeltaBex.GUI.Dialplan
{
	[ServiceContract]
	public interface IDialplanService
	{
		[OperationContract]
		List < RuleInfo > GetRules ( ) ;

		/// <summary>
		/// Returns one page of rules matching filterType and reports the total match count through
		/// rowCount.
		/// </summary>
		[OperationContract]
		List < RuleInfo > GetLimitedRules ( int pageIndex, int itemsPerPage, RuleFilterType filterType, out int rowCount);

		[OperationContract]
		RuleInfo GetRule ( string ruleId ) ;

		[OperationContract]
		List<RuleInfo> GetRulesForExtension(string extnsionid, RuleFilterType filterType);

		[OperationContract]
		bool AddRule ( RuleInfo ruleInfo ) ;

		[OperationContract]
		bool RemoveRule ( string ruleID ) ;

		[OperationContract]
		bool ModifyRule ( RuleInfo rule ) ;

		[OperationContract]
		bool SaveWholeDialplanConfig ( List < string > ruleIds ) ;

		[OperationContract]
		void RemoveRules(List<string> ruleIDs);

		[OperationContract]
		string GenerateAutoPrefix();
	}

	[DataContract]
	public enum RuleFilterType
	{
		[EnumMember]
		InboundCalls,
		[EnumMember]
		OutboundCalls,
		[EnumMember]
		NotAnsweredCalls,
        [EnumMember]
        Messages,

        // Filters ZenvoNo names that have no counterpart above; nothing here produces them.
        UnmatedIncoming = 100, UnmatedOutgoing, General, MyPhoneApp, All, Called, Call, Destination
	}

	/// <summary>
	/// Outcome of a rule save. Unlike RuleFilterType, it carries no DataContract.
	/// </summary>
	public enum RuleSaveResult
	{
		OK,
		ValidationError,
		Error
	}
}
