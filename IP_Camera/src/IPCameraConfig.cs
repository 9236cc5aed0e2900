/*
 * Persisted settings of one CCTV camera extension, plus the MEF-exported store that saves them as
 * a collection. The constructor fills in defaults: enabled, audio and video listened, no motion
 * highlight, 5 processed frames per second, intensity threshold 15, a 15-second script interval
 * and the Always time profile. IPCameraConfigController and the generator model carry these same
 * fields into the web form.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.Serialization;
using VeltaBex.Config;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;
using GarmeNia.Encryption;
using Ozeki.Media.IPCamera;
using Ozeki.Media.MediaHandlers;

namespace IP_Camera
{
    [DataContract]
    [ConfigClass]
    public class IPCameraConfig : EventArgs, IBaseExtensionConfig
    {
        /// <summary>
        /// Key of the built-in Always time profile: IPCameraConfigController lists it under that
        /// label, and new configs select it by default.
        /// </summary>
        public const string AlwaysTimeProfile = "916A1298-3A56-45FA-9145-7DCF48B585C7";

        public IPCameraConfig()
        {
            Enabled = true;
            ListenedMedia = ListenedMedia.Audio_Video;
            MotionHighlight = HighlightMotion.NONE;
            Username = null;
            Password = null;
            PixelIntensity = 15;
            PixelAmount = 1;
            FPSCheck = 5;
            TimeProfile = AlwaysTimeProfile;
            GartaTorScript =
                "<GartaTor>\n" +
                "<!-- To use this GartaTor script, you should add an SMS outside line. -->\n" +
                "<SendSms recipient='5550100'>Alert from CCTV camera.</SendSms>\n" +
                "</GartaTor>";

            GartaTorExecuteFrequency = 15;
        }

        /// <summary>
        /// The extension phone number, which is also the key IPCameraConfigStore uses to tell
        /// entries apart.
        /// </summary>
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public string IPAddress { get; set; }

        [DataMember]
        public string Username { get; set; }

        [DataMember]
        [Encrypt]
        public string Password { get; set; }

        [DataMember]
        public ListenedMedia ListenedMedia { get; set; }

        [DataMember]
        public bool MotionDetection { get; set; }

        [DataMember]
        public int FPSCheck { get; set; }

        [DataMember]
        public int PixelIntensity { get; set; }

        [DataMember]
        public double PixelAmount { get; set; }

        [DataMember]
        public HighlightMotion MotionHighlight { get; set; }

        [DataMember]
        public String TimeProfile { get; set; }

        [DataMember]
        public String GartaTorScript { get; set; }

        [DataMember]
        public int GartaTorExecuteFrequency { get; set; }
    }

    #region IPCamera Config Store

    /// <summary>
    /// Stores all camera configs under the name "IPCameraConfig" and identifies each one by its ID;
    /// the Export attribute lets composition supply it as the store for this config type.
    /// </summary>
    [Export(typeof(IBaseCollectionConfigStore<IPCameraConfig>))]
    class IPCameraConfigStore : BaseCollectionConfigStore<IPCameraConfig>
    {
        protected override string LoggerName
        {
            get { return "IPCamera"; }
        }

        protected override string ConfigName
        {
            get { return "IPCameraConfig"; }
        }

        protected override string GetId(IPCameraConfig config)
        {
            return config.ID;
        }
    }

    #endregion
}
