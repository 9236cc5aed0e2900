using VeltaBex.Config.CallQueues;
using VeltaBex.GUI.Extension;
using GarmeNia.WCF;
using EltaTor;

namespace OzCallQueuePlugin.GUI
{
    /// <summary>
    /// Lists the call queues among the extensions ("PBX Services") and serves their config and
    /// details pages; hosted as a WCF service under ICallQueueGUIService.
    /// </summary>
    [WCFService(typeof(CallQueueExtensionProvider), typeof(ICallQueueGUIService))]
    class CallQueueExtensionProvider : BaseExtensionProvider<ICallQueueConfigStore, CallQueueConfig>, ICallQueueGUIService
    {
        public override string DisplayName
        {
            get { return "Call queue"; }
        }

        public override string ShortDescription
        {
            get { return "Callers wait in a queue with music on hold until a member of the queue answers."; }
        }

        public override string LongDescription
        {
            get { return "Call queue is an extension which holds its callers, plays announcements to them and rings its members."; }
        }

        public override string ConfigGuideURL
        {
            get { return ""; }
        }

        public override string CategoryIcon
        {
            get { return "DllResources/OzCallQueuePlugin/GUI/Content/extension_callqueue.png"; }
        }

        public override string EnabledIcon
        {
            get { return "DllResources/OzCallQueuePlugin/GUI/Content/extension_callqueue_ok.png"; }
        }

        public override string DisabledIcon
        {
            get { return "DllResources/OzCallQueuePlugin/GUI/Content/extension_callqueue_disable.png"; }
        }

        public override string DisconnectedIcon
        {
            get { return "DllResources/OzCallQueuePlugin/GUI/Content/extension_callqueue_error.png"; }
        }

        /// <summary>
        /// The logger CallQueueExtension writes to, e.g. "Extension.CallQueue.600".
        /// </summary>
        public override string GetLoggerName(string id)
        {
            return "Extension.CallQueue." + id;
        }

        public override ExtensionType ExtensionType
        {
            get { return ExtensionType.Extension; }
        }

        public override string TypeName
        {
            get { return CallQueueExtension.TypeName; }
        }

        protected override string DetailsControllerName
        {
            get { return CallQueueDetailsController.ControllerName; }
        }

        public override string CategoryName
        {
            get { return "PBX Services"; }
        }

        public override int CategoryItemOrder
        {
            get { return 4; }
        }

        public override int CategoryOrder
        {
            get { return 1; }
        }
    }
}
