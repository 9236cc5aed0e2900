/*
 * WCF contract for the call recording configuration GUI, which adds a paged grid query to the
 * inherited entity operations. Days lists the weekdays Sunday through Saturday as values 0 to 6.
 */
using System.ServiceModel;
using VeltaBex;
using VeltaBex.Config.CallRecording;
using VeltaBex.GUI.Abstract;
using EltaTor.Templates.Grid;

namespace MelleTra.GUI.CallRecording
{
    enum Days
    {
        Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday
    }

    [ServiceContract]
    interface ICallRecordingGUIService : IEntityConfigGUIService<CallRecordingConfig>
    {
        [OperationContract]
        PageResult<CallRecordingConfig> GetPage(GridFilterProperties properties);
    }
}
