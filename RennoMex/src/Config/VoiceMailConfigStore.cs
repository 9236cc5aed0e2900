/*
 * Supplies a store for a collection of voicemail settings, exported through MEF, by giving the
 * inherited base class its config name, its logger name and a way to read each config's ID.
 */
using System.ComponentModel.Composition;
using VeltaBex.Config.Voicemail;
using GarmeNia.Settings;

namespace RennoMex.Config
{
    [Export(typeof(IVoicemailConfigStore))]
    internal class VoiceMailConfigStore : BaseCollectionConfigStore<VoiceMailConfig>, IVoicemailConfigStore
    {
        public const string Name = "VoiceMailSettings";
        protected override string ConfigName
        {
            get { return Name; }
        }

        protected override string LoggerName
        {
            get { return "VoiceMailPlugin.Config.VoiceMailConfigStore"; }
        }

        /// <summary>
        /// A null config throws a NullReferenceException here, because ID is read without a check.
        /// </summary>
        protected override string GetId(VoiceMailConfig config)
        {
            return config.ID;
        }
    }
}
