/*
 * Declares the GUI service for ACL profiles: it adds bulk assignment of one profile to many users,
 * deletion with a replacement profile, a usage check and user listings.
 */
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.ACL;
using System.Collections.Generic;
using System.ServiceModel;

namespace VeltaBex.Config.ACL
{
	[ServiceContract]
	public interface IACLService : IEntityConfigGUIService<ACLConfig>
	{
		[OperationContract]
		void MassModifyUserConfigs(string newAclProfileId, string[] userProfileIds);
		[OperationContract]
		void DeleteConfigById(string id, string replacementId);
		[OperationContract]
		bool IsConfigUsed(string id);
		[OperationContract]
		List<ACLUserInfo> GetUsersWithAccessProfiles();
	}
}
