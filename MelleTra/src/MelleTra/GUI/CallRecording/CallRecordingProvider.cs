/*
 * Plugs recording rules into the generic extension provider, with ICallRecordingConfigStore as the
 * backing store. The overrides supply fixed display texts, the category and the Hidden extension
 * type. DetailsControllerName points at the config generator, so navigating to a rule's details
 * lands on its edit form. GetSkeleton builds a new rule from the base skeleton and then sets the
 * recording folder and a numbered profile name.
 */
using System;
using System.IO;
using System.Reflection;
using VeltaBex.Config.CallRecording;
using VeltaBex.GUI.Abstract;
using GarmeNia.WCF;
using VeltaBex.GUI.Extension;
using EltaTor.BreadCrumbs;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using EltaTor;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;

namespace MelleTra.GUI.CallRecording
{
    /// <summary>
    /// Serves recording rules through the generic extension provider, as a hidden extension type
    /// with a shared placeholder icon.
    /// </summary>
    [WCFService(typeof(CallRecordingProvider),
        typeof(ICallRecordingGuiService2))]
    class CallRecordingProvider : BaseExtensionProvider<VeltaBex.Config.CallRecording.ICallRecordingConfigStore,
        VeltaBex.Config.CallRecording.CallRecordingConfig>,
        ICallRecordingGuiService2
    {
        public override string DisplayName
        {
            get { return "CallRecording"; }
        }

        public override string ShortDescription
        {
            get { return ""; }
        }

        public override string LongDescription
        {
            get { return "You can manage your call recording rule."; }
        }

        public override string ConfigGuideURL
        {
            get { return ""; }
        }

        /// <summary>
        /// All four icon properties return this same path, so enabled, disabled and disconnected
        /// rules look alike.
        /// </summary>
        public override string CategoryIcon
        {
            get { return @"DllResources/ZenvoNo/GUI/Content/extension_ringgroup.png"; }
        }

        public override string EnabledIcon
        {
            get { return @"DllResources/ZenvoNo/GUI/Content/extension_ringgroup.png"; }
        }

        public override string DisabledIcon
        {
            get { return @"DllResources/ZenvoNo/GUI/Content/extension_ringgroup.png"; }
        }

        public override string DisconnectedIcon
        {
            get { return @"DllResources/ZenvoNo/GUI/Content/extension_ringgroup.png"; }
        }

        protected override string DetailsControllerName
        {
            get { return CallRecordingConfigGeneratorController.ControllerName; }
        }

        public override string CategoryName
        {
            get { return "Standard Extensions"; }
        }

        public override string TypeName
        {
            get { return "CallRecording"; }
        }

        /// <summary>
        /// The id is ignored, so every rule logs under one shared logger name.
        /// </summary>
        public override string GetLoggerName(string id)
        {
            return "CallRecordingService";
        }

        /// <summary>
        /// Being Hidden keeps recording rules out of the listings that show ordinary extension
        /// types.
        /// </summary>
        public override EltaTor.ExtensionType ExtensionType
        {
            get { return EltaTor.ExtensionType.Hidden; }
        }

        /// <summary>
        /// Defaults for a new rule: recordings go into a "CallRecordings" folder next to the entry
        /// executable.
        /// </summary>
        public override CallRecordingConfig GetSkeleton()
        {
            var conf = base.GetSkeleton();

            // The folder sits beside the entry executable: an executable in folder X gives
            // X\CallRecordings. The folder is only named here and is not created.
            conf.RecordingPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "CallRecordings");
            // The store is fetched through the service locator rather than the provider's own
            // store, only to count the existing rules.
            var callRecordingConfigStore = ServiceLocator.GetService<ICallRecordingConfigStore>();
            // The number is the count plus one, e.g. "Recording rule #3" when two exist. After a
            // deletion it can repeat an existing name.
            conf.ProfileName = String.Format("Recording rule #{0}", callRecordingConfigStore.GetAll().Count + 1);

            return conf;
        }
    }
}
