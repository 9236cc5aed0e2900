using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using GarmeNia.ServiceLocator;

namespace ZenvoNo.Reservation
{
	/// <summary>
	/// Provides the IDs of all known extensions as reserved IDs.
	/// </summary>
	[Export(typeof(VeltaBex.IReservationDataProvider))]
	class ExtensionReservationDataProvider : VeltaBex.IReservationDataProvider
	{
		public List<string> GetReservedIDs()
		{
			// The manager is looked up on every call rather than cached, so the list reflects the
			// extensions registered at the moment of the query.
			var manager = ServiceLocator.GetService<VeltaBex.GUI.Extension.IExtensionProviderManager>();
			// One ID per extension info; duplicates are kept as returned by the manager.
			return manager.GetExtensionInfos().Select(item => item.Id).ToList();
		}
	}
}
