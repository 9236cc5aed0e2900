/*
 * Holds the settings of an echo or sound test extension: the operation mode, greeting and goodbye
 * messages, recording duration and enabled flag. The parameterless constructor gives values that
 * meet every validation range. Clone copies the stored settings into a new instance. A page script
 * is attached through HtmlAttribute for the settings form.
 */
using System;
using Newtonsoft.Json;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Settings.Attributes;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using EltaTor.ConfigGenerator.Attributes;


namespace VeltaBex.Config.EchoSound
{
    [ConfigClass]
    [DataContract]
    [HtmlAttribute(IncludeJavascript = "/DllResources/JalriDex/GUI/Scripts/EchoConfigHelper.js")]
    public class EchoSoundConfig : EventArgs, IBaseExtensionConfig, IConfigModel
    {
        /// <summary>
        /// The chain first sets empty messages, duration 0 and RecordAndPlay. The body then
        /// overwrites the messages and sets duration to 5, so the defaults meet
        /// StringLength(10–150) and Range(3–20).
        /// </summary>
        public EchoSoundConfig() : this("", "", "","", 0, true,  EchoTestType.RecordAndPlay)
        {
            GreetingMessage = "You have called the echo sound testing service, please leave a message, that will be played back to you.";
            ByeMessage = "If you could hear your own voice everything went alright.";
            Duration = 5;
        }


        public EchoSoundConfig(string localExtension, string displayName, string greetingMessage, string byeMessage, int duration, bool enabled, EchoTestType echoTestType)
        {
            ID = localExtension;
            Enabled = enabled;
            GreetingMessage = greetingMessage;
            ByeMessage = byeMessage;
            Duration = duration;
            EchoTestType = echoTestType;
        }

        #region Properties

        [RegularExpression("^[0-9]+$", ErrorMessage = "This extension number is not valid")]
        [DataMember]
        [Display(Name = "Extension phone number")]
        [Required]
        [HtmlAttribute(Readonly = "readonly")]
        [GroupAttribute("Settings", "Echo / sound test is an extension which can be called when other extensions want to check their phone line.")]
        public string ID { get; set; }


        /// <summary>
        /// Shown as a radio list so exactly one operation mode is chosen.
        /// </summary>
        [DataMember]
        [DataType("RadioList")]
        [Display(Name="Operation type", Description="The Echo sound test extension can operate in direct echo mode or record and play mode, please select your prefered option.")]
        public EchoTestType EchoTestType { get; set; }
               


        /// <summary>
        /// The Messages group header notes that these texts matter only in record and play mode.
        /// </summary>
        [DataMember]
        [Required]
        [DataType("TextArea")]
        [StringLength(150,MinimumLength=10)]
        [GroupAttribute("Messages", "These settings are relevant if you choose the 'record and play' operation type.")]
        public string GreetingMessage { get; set; }

        [DataMember]
        [Required]
        [DataType("TextArea")]
        [StringLength(150,MinimumLength=10)]
        public string ByeMessage { get; set; }



        /// <summary>
        /// Validation accepts 3 through 20 inclusive; the parameterless constructor uses 5.
        /// </summary>
        [DataMember]
        [Required]
        [Range(3,20)]
        [Display(Name="Duration (sec.)", Description="Duration must be in between 3 and 20 seconds")]
        public int Duration { get; set; }

        
        [DataMember]
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }

        #endregion


        /// <summary>
        /// Builds the copy through the parameterless constructor, so its defaults run first and are
        /// then overwritten by the six copied properties. Header is not copied and stays null in
        /// the clone. Only strings, an int, an enum and a bool are copied, so the clone shares no
        /// mutable state.
        /// </summary>
        public EchoSoundConfig Clone()
        {
            return new EchoSoundConfig
                       {
                           ID = ID,
                           ByeMessage = ByeMessage,
                           Duration=Duration,
                           EchoTestType=EchoTestType,
                           Enabled=Enabled,
                           GreetingMessage=GreetingMessage
                       };
        }


        /// <summary>
        /// Excluded from the stored configuration and not a data member, so it is not serialized.
        /// </summary>
        [ConfigIgnoreField]
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }

    }
}
