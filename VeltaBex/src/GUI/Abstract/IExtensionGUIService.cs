/*
 * Extends the detailed entity contract for extensions with a removal that can also drop dial plan
 * rules. It also generates inbound or outbound rules for an extension.
 */
using System.ServiceModel;
using EltaTor;
using VeltaBex.Config.DialPlan;

namespace VeltaBex.GUI.Abstract
{
	[ServiceContract]
	public interface IExtensionGUIService < T > : IEntityConfigDetailsGUIService < T >
	{
		[OperationContract]
		bool RemoveWithRule ( string id , bool removeRules ) ;
		[OperationContract]
		ExtensionType GetExtensionType ( ) ;

		[OperationContract]
		bool GenerateAutoInboundRule ( string id , string destinationExtID , RuleScope scope ) ;

		[OperationContract]
		bool GenerateAutoOutboundRule ( string id , string prefix ) ;
	}
}
