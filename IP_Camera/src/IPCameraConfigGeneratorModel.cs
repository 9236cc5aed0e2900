/*
 * Web form model for the camera extension. DataAnnotations validate it, and the Page, Group and
 * Display attributes lay it out into Settings, Motion Detection and Recording sections.
 * IPCameraConfigController builds it from an IPCameraConfig and then adds the time profile
 * choices. The constructor creates an empty TimeProfiles dictionary, so filling it needs no null
 * check, and it sets both switches off.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;
using Ozeki.Media.IPCamera;
using Ozeki.Media.MediaHandlers;

namespace IP_Camera
{
    [Html(IncludeJavascript = "/DllResources/IP_Camera/GUI/Scripts/ipcameraconfig.js")]
    [DataContract]
    public class IPCameraConfigGeneratorModel : IConfigModel
    {
        public IPCameraConfigGeneratorModel()
        {
            TimeProfiles = new Dictionary<string, string>();
            MotionDetection = false;
            Recording = false;
        }

        #region IConfigModel Members

        /// <summary>
        /// Accepts one to four digits only: "101" passes, while "12345" and "10a" fail.
        /// </summary>
        [RegularExpression("^\\d{1,4}$", ErrorMessage = "Please enter a number between 1 and 9999")]
        [Required]
        [DataMember]
        [Display(Name = "Extension phone number", Description = "The phone number of the extension (it can be called via this number)")]
        [Group("Settings", "CCTV Camera extension is able to call and reach CCTV and IP Cameras, and also provides the opportunity to manage the displayed image, use motion detection, define GartaTor scripts to be executed in the case of motion alarm etc.")]
        public string ID { get; set; }

        /// <summary>
        /// Has no DataMember, so the header is not part of the serialized data contract.
        /// </summary>
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }

        [ScaffoldColumn(true)]
        [DataMember]
        public bool Enabled { get; set; }

        [RegularExpression("^((http://.*?\\..*?)|(rtsp://.*)|((?:[0-9]{1,3}\\.){3}[0-9]{1,3}.*))$", ErrorMessage = "Please enter an IP address or an RTSP or HTTP URI.")]
        [Required]
        [Display(Name = "Camera's address", Description = "The address of CCTV or IP Camera to be reached. It can be IP address, RTSP URI or HTTP URI, in some cases you should even provide the port number within the address. The PTZ component can't be used, if the camera is being reached via RTSP URI. Example: 192.168.115.171:8080")]
        [DataMember]
        public string IPAddress { get; set; }

        [DataMember]
        [Display(Name = "Username", Description = "Optional parameter, used when authentication is required.")]
        public string Username { get; set; }
        
        /// <summary>
        /// DataType.Password makes the editor mask the input; IPCameraConfig marks its matching
        /// property with Encrypt.
        /// </summary>
        [DataMember]
        [DataType(DataType.Password)]
        [Display(Name = "Password", Description = "Optional parameter, used when authentication is required.")]
        public string Password { get; set; }

        /// <summary>
        /// Shown as a combo box of ListenedMedia values; new configs default to Audio_Video.
        /// </summary>
        [Display(Name = "Listened media", Description = "The listened media, which can be Audio, Video or both.")]
        [DataMember]
        [DataType("ComboBox")]
        public ListenedMedia ListenedMedia { get; set; }

        [Page("Motion Detection")]
        [Group("Motion Detection Settings", "Motion detection options can be set here. It is also possible to set GartaTor scripts to send e-mails, to ring extensions etc.")]
        [DataMember]
        [Display(Name = "Motion detection", Description = "The motion detection can be turned ON and OFF. (If the options is checked, the provided GartaTor script will be executed even if the CCTV Camera extension is not being called by any extensions.)")]
        public bool MotionDetection { get; set; }

        /// <summary>
        /// Bounded 1 to 100; IPCameraConfig defaults it to 5.
        /// </summary>
        [DataMember]
        [Range(1, 100, ErrorMessage = "FPS check must be between 1 and 100")]
        [Required]
        [Display(Name = "Processed frames per second", Description = "Defines that how many frames should be analized by the motion detector per second.")]
        public int FPSCheck { get; set; }

        /// <summary>
        /// Bounded 1 to 255; IPCameraConfig defaults it to 15.
        /// </summary>
        [Required]
        [Range(1, 255, ErrorMessage = "Wrong input. Must be between 1 and 255.")]
        [Display(Name = "Motion detection sensitivy", Description = "Defines the intensity difference between pixels, which will be detected as a possible part of a moving object. Can be 1-255.")]
        [DataMember]
        public int PixelIntensity { get; set; }

        /// <summary>
        /// IPCameraConfig defaults this to NONE.
        /// </summary>
        [ScaffoldColumn(true)]
        [DataMember]
        [DataType("ComboBox")]
        [Display(Name = "Highlight motion", Description = "Moving objects can be highlighted by drawing around or highlighting the whole object.")]
        public HighlightMotion MotionHighlight { get; set; }

        /// <summary>
        /// Holds the selected profile's key, while TimeProfiles supplies the key-to-name pairs the
        /// combo box shows; AlwaysTimeProfile is the key of the Always entry.
        /// </summary>
        [DataMember]
        [ScaffoldColumn(true)]
        public string TimeProfile { get; set; }

        /// <summary>
        /// Filled on each build by IPCameraConfigController, keyed by profile ID with display names
        /// as values.
        /// </summary>
        [Display(Name = "Time profile",
            Description = "With this option it is possible to set when the motion detector should work by using Time Profiles. With the option \"Always\" it is always running.")]
        [DataType("ComboBox")]
        [DataMember]
        public Dictionary<string, string> TimeProfiles { get; set; }

        [DataMember]
        [Html(Style="min-width:450px;min-height:250px;")]
        [Display(Name = "Alarm GartaTor script", Description = "The GartaTor script which will be executed when motion is being detected.")]
        [DataType("TextArea")]
        public string GartaTorScript { get; set; }

        /// <summary>
        /// Bounded 1 to 3600 seconds; IPCameraConfig defaults it to 15.
        /// </summary>
        [Range(1, 3600, ErrorMessage = "Must be between 1 and 3600")]
        [Display(Name = "Seconds between GartaTor executions", Description = "The time interval between two GartaTor script executions can be set here by seconds.")]
        [Required]
        [DataMember]
        public int GartaTorExecuteFrequency { get; set; }

        /// <summary>
        /// Starts false from the constructor.
        /// </summary>
        [Display(Name = "Recording", Description = "The recorder can be turned ON and OFF.")]
        [DataMember]
        [Group("Recording settings", "Recording options can be set here.")]
        [Page("Recording")]
        public bool Recording { get; set; }

        [ScaffoldColumn(true)]
        [DataMember]
        public string RecordTimeProfile { get; set; }

        #endregion
    }
}
