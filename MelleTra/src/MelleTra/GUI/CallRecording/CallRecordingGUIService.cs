/*
 * Serves call recording rules to the grid through the generic entity config service. It lists
 * every stored config sorted by profile name and exposes paging through the
 * ICallRecordingGUIService interface.
 */
using System.Collections.Generic;
using VeltaBex.Config.CallRecording;
using VeltaBex.GUI.Abstract;
using GarmeNia.WCF;
using EltaTor.Templates.Grid;
using System.Linq;

namespace MelleTra.GUI.CallRecording
{
    [WCFService(typeof(CallRecordingGUIService), typeof(ICallRecordingGUIService))]
    class CallRecordingGUIService :
            EntityConfigGUIService<VeltaBex.Config.CallRecording.CallRecordingConfig,
            ICallRecordingConfigStore>, ICallRecordingGUIService
    {
        protected override IEnumerable<VeltaBex.Config.CallRecording.CallRecordingConfig> GetItems(GridFilterProperties properties)
        {
            var items = ConfigStore.GetAll();
            // Any direction other than Ascending sorts descending.
            return properties.OrderDirection == OrderDirection.Ascending ? items.OrderBy(item => item.ProfileName) : items.OrderByDescending(item => item.ProfileName);
        }

        public override string GetDisplayName()
        {
            return "Recording rule";
        }

        VeltaBex.PageResult<CallRecordingConfig> ICallRecordingGUIService.GetPage(GridFilterProperties properties)
        {
            // The explicit interface implementation only forwards to the inherited GetPage.
            return base.GetPage(properties);
        }
    }
}
