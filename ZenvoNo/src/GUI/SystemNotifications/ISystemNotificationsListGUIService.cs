/*
 * Extends the entity configuration service with one WCF operation that returns a page of system
 * notification configurations selected by grid filter properties.
 */
using System.ServiceModel;
using VeltaBex;
using VeltaBex.GUI.Abstract;
using VeltaBex.NotificationManager;
using EltaTor.Templates.Grid;

namespace ZenvoNo.GUI.SystemNotifications
{
	[ServiceContract]
	public interface ISystemNotificationsListGUIService : IEntityConfigGUIService<SystemNotificationsConfig>
	{
		[OperationContract]
		PageResult<SystemNotificationsConfig> GetPage(GridFilterProperties properties);
	}
}
