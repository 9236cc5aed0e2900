/*
 * Provides the admin web pieces for the voicemail extension: a controller that converts between
 * the stored voicemail config and the edit form, the form model whose attributes drive the
 * generated page, a details controller that ties listing, breadcrumbs and editing together, and a
 * service provider that supplies catalog text and icons and keeps dial plan rules in step with
 * each voicemail. When a config is loaded, GetModelFromConfig fills in a default storage folder.
 * When the form is saved, GetConfigFromModel fills in the built-in scripts and resolves the
 * greeting sound path. The provider's Modify and GetNotifications both look up rules whose
 * destination ID equals the voicemail ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using VeltaBex.Config;
using VeltaBex.Config.DialPlan;
using VeltaBex.Config.Voicemail;
using VeltaBex.GUI;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia;
using GarmeNia.Settings;
using GarmeNia.WCF;
using RennoMex.Log;
using EltaTor;
using EltaTor.ExampleSolutions;

namespace RennoMex.GUI
{
    /// <summary>
    /// Exported under Name, which is the string the details controller returns as its
    /// ConfigControllerName. The base class runs the generic load and save flow and calls the two
    /// overrides below.
    /// </summary>
    [ControllerExport(Name)]
    class VoiceMailExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<VoiceMailConfig, VoiceMailConfigGeneratorModel, IVoicemailGUIService>
    {
        public const string Name = "VoiceMailConfigGenerator";

        /// <summary>
        /// PBX GUI service, used in this class only to find the install directory when a config has
        /// no message folder yet.
        /// </summary>
        private readonly IPBXGUIService pbxguiService;

        public VoiceMailExtensionConfigGeneratorController()
        {
            // Created once in the constructor, so every GetModelFromConfig call on this controller
            // instance reuses the same service object.
            pbxguiService = CreateWCFService<IPBXGUIService>();
        }

        public override string GetDetailsControllerName
        {
            get { return VoiceMailDetailsController.ControllerName; }
        }

        /// <summary>
        /// Builds the form model from a stored config through the base mapping, then fills in
        /// values the stored config may lack.
        /// </summary>
        protected override VoiceMailConfigGeneratorModel GetModelFromConfig(VoiceMailConfig config, IVoicemailGUIService guiService)
        {
            VoiceMailConfigGeneratorModel model = base.GetModelFromConfig(config, guiService);

            // A null or empty folder, as on a new extension, becomes a Voicemails subfolder of the
            // install directory; with an install directory of C:\Pbx, Path.Combine gives
            // C:\Pbx\Voicemails. A path that is already stored is kept unchanged.
            if (string.IsNullOrEmpty(model.MessageRootPath))
            {
                model.MessageRootPath = Path.Combine(pbxguiService.GetInstallDirecoryLocation(), "Voicemails");
            }

            // Set to true on every load, whatever the stored value was.
            model.CreateRules = true;

            return model;
        }

        /// <summary>
        /// Turns the posted form back into a config in three steps: correct the checkbox value, run
        /// the base mapping, then replace the scripts and the greeting file path as the chosen
        /// behaviours require.
        /// </summary>
        protected override VoiceMailConfig GetConfigFromModel(VoiceMailConfigGeneratorModel model, VoiceMailConfig storedConfig,
            FormCollection receivedData)
        {
            // An unchecked checkbox posts no field at all, so a missing SendInEmail key means
            // false. Without this, the model would keep whatever value it holds, and the
            // parameterless constructor sets that value to true.
            if (receivedData["SendInEmail"] == null)
            {
                model.SendInEmail = false;
            }

            // Runs after the SendInEmail correction, so the base mapping sees the corrected value.
            VoiceMailConfig result = base.GetConfigFromModel(model, storedConfig, receivedData);

            // In Template mode, any posted script is overwritten with the built-in GartaTor. The
            // $-prefixed tokens are left in the text for substitution elsewhere.
            if (result.RecordBehaviour == VoiceMailBehaviour.Default)
            {
                // The record script runs in this order: the greeting placeholder, a 2-second
                // delay, a beep, the recording, then a spoken confirmation. FinishDigits lists
                // every digit plus * and #.
                result.RecordGartator = @"
<GartaTor>
    $greetingmessagemode
	<Delay>2</Delay>
	<Beep></Beep>
	<Record RecordPath='$recordpath' Format='$format' Inactivity='5' FinishDigits='1234567890*#'></Record>
    <Speak>Your message has been saved.</Speak>
</GartaTor>";
            }

            // The same rule applies to playback: Default behaviour discards any posted
            // PlayGartator and uses the built-in menu below, while any other behaviour keeps the
            // posted script.
            if (result.PlayBehaviour == VoiceMailBehaviour.Default)
            {
                // In the menu, key 1 plays each item of voicemails and then moves it to
                // $oldmessagepath. Key 2 plays each item of oldvoicemails and offers deletion
                // through a nested one-digit prompt with timeout 3. Key 3 records a new greeting
                // to $greetingmessage.
                result.PlayGartator = @"
<GartaTor>
    <UserInput repeat='true' digits='1'>
        <InitialCommands>
            <Speak>This is the voicemail of user $username .</Speak>
            <Speak>To listen to your new messages, press 1.</Speak>
            <Delay>1</Delay>
            <Speak>To listen to your old messages, press 2.</Speak>
            <Delay>1</Delay>
            <Speak>To record a new greeting message, press 3.</Speak>
            <Delay>2</Delay>
        </InitialCommands>
        <Inputs>
            <Input key='1'>
                <ForEach source='voicemails'>
                    <Speak>This voicemail has been recorded at $item.date from $item.from .</Speak>
                    <Play>$item.message</Play>
                    <MoveFile SourceFile='$item.message' TargetDirectory='$oldmessagepath'></MoveFile>
                </ForEach>
                <Speak>You have no new messages.</Speak>
            </Input>
            <Input key='2'>
                <ForEach source='oldvoicemails'>
                    <Speak>This voicemail has been recorded at $item.date from $item.from .</Speak>
                    <Play>$item.message</Play>
                    <UserInput digits='1' timeout='3'>
                        <InitialCommands>
                            <Speak>To delete this message, press 1.</Speak>
                        </InitialCommands>
                        <Inputs>
                            <Input key='1'>
                                <DeleteFile>$item.message</DeleteFile>
                            </Input>
                        </Inputs>
                    </UserInput>
                </ForEach>
                <Speak>End of old messages.</Speak>
            </Input>
            <Input key='3'>
                <Speak>Your new greeting message will be recorded. The recording will start after the beep.</Speak>
                <Delay>1</Delay>
	            <Beep></Beep>
	            <Record RecordPath='$greetingmessage' Format='$format' Inactivity='5' FinishDigits='1234567890*#'></Record>
                <Speak>Your new greeting message has been saved.</Speak>
            </Input>
        </Inputs>
    </UserInput>
</GartaTor>        
";
            }
            // If a file name was posted, it is mapped to its physical upload path. If none was
            // posted but the stored config already used a sound file, the stored path is carried
            // over, so re-saving the form without a new upload keeps the greeting. In all other
            // cases the value from the base mapping is left as it is.
            if (result.GreetingMessageBehaviour == GreetingMessageBehaviour.SoundFile && !string.IsNullOrEmpty(result.GreetingMessageSoundFile))
            {
                result.GreetingMessageSoundFile = UploadUtility.GetPhysicalPath(result.GreetingMessageSoundFile);
            }
            else if (result.GreetingMessageBehaviour == GreetingMessageBehaviour.SoundFile && storedConfig != null && storedConfig.GreetingMessageBehaviour == GreetingMessageBehaviour.SoundFile)
            {
                result.GreetingMessageSoundFile = storedConfig.GreetingMessageSoundFile;
            }

            return result;
        }
    }

    /// <summary>
    /// Form model for the edit page. Its attributes set labels, grouping, pages, validation and
    /// data contract serialization, and the class-level Html attribute adds the voicemail.js page
    /// script.
    /// </summary>
    [EltaTor.ConfigGenerator.Attributes.Html(IncludeJavascript = "/DllResources/RennoMex/GUI/Scripts/voicemail.js")]
    [System.Runtime.Serialization.DataContract]
    public sealed class VoiceMailConfigGeneratorModel : EventArgs, IBaseExtensionConfig, IConfigModel
    {
        /// <summary>
        /// Defaults for a new extension: empty ID, display name and folder, enabled, WAV format, a
        /// 2-second minimum recording, and email sending on. The value 2 matches the lower Range
        /// bound on MinimumRecordLengthInSeconds.
        /// </summary>
        public VoiceMailConfigGeneratorModel()
            : this("", "", "", true, VoiceMailFileFormatType.Wav, 2)
        {

        }
        
        /// <summary>
        /// The local extension number becomes ID. sendInEmail is optional and defaults to true.
        /// </summary>
        public VoiceMailConfigGeneratorModel(string localExtension, string displayName, 
            string messageRootPath, bool enabled, 
            VoiceMailFileFormatType voicemailFormatType,
            int minimum_record_length_in_seconds,
            bool sendInEmail=true)
        {
            ID = localExtension;
            Enabled = enabled;
            MessageRootPath = messageRootPath;
            VoicemailFormatType = voicemailFormatType;
            MinimumRecordLengthInSeconds = minimum_record_length_in_seconds;
            SendInEmail = sendInEmail;
        }

        /// <summary>
        /// Required together with the digits-only pattern: 2100 passes, while 21a0 or an empty
        /// value fails validation.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Extension phone number")]
        [System.ComponentModel.DataAnnotations.RegularExpression("^[0-9]+$", ErrorMessage = "This extension number is not valid")]
        [EltaTor.ConfigGenerator.Attributes.Group("Settings", "Voicemail is an extension which can be called when users want to listen the messages they received while they were busy.")]
        [System.ComponentModel.DataAnnotations.Required]
        [System.Runtime.Serialization.DataMember]
        public string ID { get; set; }

        /// <summary>
        /// Rendered read-only, so the value normally comes from the stored config or from the
        /// default folder set in GetModelFromConfig.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Message storage directory", Description = "Directory where the message will be saved.")]
        [EltaTor.ConfigGenerator.Attributes.Html(Readonly = "readonly")]
        [System.Runtime.Serialization.DataMember]
        public string MessageRootPath { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string Description { get; set; }

        private int _minimumRecordLengthInSeconds;
        

        /// <summary>
        /// Range 2 to Int32.MaxValue, so 0 or 1 fails validation.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Range(2, Int32.MaxValue)]
        [EltaTor.ConfigGenerator.Attributes.Group("File saving", "These settings specify how and when should the system save the message.")]
        [System.ComponentModel.DataAnnotations.Display(Name="Minimum record length (in seconds)")]
        [System.ComponentModel.DataAnnotations.Required]
        public int MinimumRecordLengthInSeconds
        {
            get { return _minimumRecordLengthInSeconds; }
            private set { _minimumRecordLengthInSeconds = value; }
        }

        [System.ComponentModel.DataAnnotations.DataType("RadioList")]
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name="File saving format")]
        public VoiceMailFileFormatType VoicemailFormatType { get; private set; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name="Send recordings in email", Description = "If this checkbox is checked, the called user (if this user has a set email address) also recevies the voicemail message in an email.")]
        public bool SendInEmail { get; set; }

        [System.ComponentModel.DataAnnotations.DataType("RadioList")]
        [EltaTor.ConfigGenerator.Attributes.Group("Greeting message", "These settings specify what greeting message will be played when someone wants to leave a message.")]
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Greeting message")]
        public GreetingMessageBehaviour GreetingMessageBehaviour { get; set; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.ScaffoldColumn(true)]
        public string TTSGreetingText { get; set; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.ScaffoldColumn(true)]
        public string GreetingMessageSoundFile { get; set; }

        /// <summary>
        /// Shown on the Advanced page through a custom view. The controller overwrites the config's
        /// copy on save when RecordBehaviour is Default.
        /// </summary>
        [EltaTor.ConfigGenerator.Attributes.Group("Recording behaviour")]
        [EltaTor.ConfigGenerator.Attributes.Page("Advanced")]
        [EltaTor.ConfigGenerator.Attributes.Html(CustomView = "~/GUI/Views/VoiceMailAdvanced.cshtml")]
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name="Recording behaviour")]
        public string RecordGartator { get; set; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.ScaffoldColumn(true)]
        public string PlayGartator { get; set; }

        /// <summary>
        /// Not marked DataMember, so data contract serialization skips it; the same holds for
        /// PlayBehaviour and Header.
        /// </summary>
        [System.ComponentModel.DataAnnotations.ScaffoldColumn(true)]
        public VoiceMailBehaviour RecordBehaviour { get; set; }

        [System.ComponentModel.DataAnnotations.ScaffoldColumn(true)]
        public VoiceMailBehaviour PlayBehaviour { get; set; }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.ScaffoldColumn(true)]
        public bool CreateRules { get; set; }

        [System.ComponentModel.DataAnnotations.ScaffoldColumn(true)]
        [System.Runtime.Serialization.DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// Formats the ID and the enabled flag; for example, ID 2100 while enabled gives "2100
        /// (True) - 2100".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1}) - {2}", ID, Enabled, ID);
        }

        [System.ComponentModel.DataAnnotations.ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }


    /// <summary>
    /// Exported both as a breadcrumbs controller and under the VoiceMailDetails name. Its overrides
    /// point the generic details pages at the config generator controller and the voicemail example
    /// category.
    /// </summary>
    [Export(typeof (EltaTor.BreadCrumbs.IBreadCrumbsController))]
    [ControllerExport("VoiceMailDetails")]
    class VoiceMailDetailsController : VeltaBex.GUI.Extension.ExtensionDetailsController<VoiceMailConfig, IVoicemailGUIService>
    {
        public const string ControllerName = "VoiceMailDetails";
        public const string BreadCrumbsName = "Voicemail";

        protected override string ConfigControllerName
        {
            get
            {
                return VoiceMailExtensionConfigGeneratorController.Name;
            }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get
            {
                return SolutionCategory.VoiceMail;
            }
        }

        /// <summary>
        /// Overridden only to carry the breadcrumb attribute; the behaviour comes from the base
        /// class.
        /// </summary>
        [EltaTor.BreadCrumbs.BreadCrumbs("Install new extension", "Voicemail: Install new", ParentOfParent = "Extensions")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        [EltaTor.BreadCrumbs.BreadCrumbs("Extensions", BreadCrumbsName)]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }
    }

    /// <summary>
    /// Registered as the WCF implementation of IVoicemailGUIService. Besides catalog text and
    /// icons, it keeps dial plan rules in step with the voicemail configs held in the config store.
    /// </summary>
    [WCFService(typeof(VoicemailExtensionProvider), typeof(IVoicemailGUIService))]
    internal class VoicemailExtensionProvider : VeltaBex.GUI.Extension.BaseExtensionProvider<IVoicemailConfigStore, VoiceMailConfig>, IVoicemailGUIService
    {
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger("VoiceMailGUIService");

        public override string DisplayName
        {
            get { return "Voicemail"; }
        }
        public override string ShortDescription
        {
            get { return "Setup the voicemail service to deliver voice messages for users not available."; }
        }

        public override string LongDescription
        {
            get { return "Voicemail is an extension which can be called when users want to listen the messages they received while they were busy."; }
        }

        public override string ConfigGuideURL
        {
            get { return "http://www.pbx-docs.example/voicemail-729.html"; }
        }

        public override string CategoryIcon
        {
            get { return "DllResources/RennoMex/GUI/Content/extension_voicemail.png"; }
        }

        public override string EnabledIcon
        {
            get { return "DllResources/RennoMex/GUI/Content/extension_voicemail_ok.png"; }
        }

        public override string DisabledIcon
        {
            get { return "DllResources/RennoMex/GUI/Content/extension_voicemail_disable.png"; }
        }

        public override string DisconnectedIcon
        {
            get { return "DllResources/RennoMex/GUI/Content/extension_voicemail_error.png"; }
        }

        /// <summary>
        /// Builds a logger name for each extension; for example, id 2100 gives
        /// Extension.Voicemail.2100.
        /// </summary>
        public override string GetLoggerName(string id)
        {
            return "Extension.Voicemail." + id;
        }

        public override EltaTor.ExtensionType ExtensionType
        {
            get { return EltaTor.ExtensionType.Extension; }
        }

        public override string TypeName
        {
            get { return "Voicemail"; }
        } 

        protected override string DetailsControllerName
        {
            get { return VoiceMailDetailsController.ControllerName; }
        }

        public override string CategoryName
        {
            get { return "PBX Services"; }
        }


        public override int CategoryItemOrder
        {
            get { return 1; }
        }

        public override int CategoryOrder
        {
            get { return 1; }
        }

        /// <summary>
        /// The base save runs first, and the matching rules are switched to the config's Enabled
        /// flag only if that save succeeds. Passing true includes rules that are currently
        /// disabled, so re-enabling a voicemail turns its rules back on.
        /// </summary>
        public override bool Modify(VoiceMailConfig item)
        {
            if (!base.Modify(item))
            {
                return false;
            }

            var rules = GetMatchVoiceMailRules(item.ID, true);

            foreach (RuleInfo rule in rules)
            {
                DialplanConfigStore.EnableDisableRule(rule.ID, item.Enabled);
            }

            return true;
        }

        /// <summary>
        /// Adds an error notification with a link to create an inbound rule when no enabled rule
        /// targets this ID. Disabled rules do not count, so a voicemail whose only rules are
        /// disabled still gets the notification.
        /// </summary>
        public override List<EltaTor.Templates.Notifications.NotificationEntry> GetNotifications(string id)
        {
            List<EltaTor.Templates.Notifications.NotificationEntry> notificationEntries = base.GetNotifications(id);

            if (GetMatchVoiceMailRules(id, false).Count == 0)
            {
                notificationEntries.Add(new EltaTor.Templates.Notifications.NotificationEntry(
                    id, EltaTor.Templates.Notifications.NotificationIds.DialPlanRuleCreation, EltaTor.Templates.Notifications.NotificationLevel.Error, string.Format(@"No routing rule is set for this extension. <a href='/Dialplan/AddRule/?type={0}&destId={1}'>Create dial plan rule</a>.", VeltaBex.GUI.Dialplan.RuleFilterType.InboundCalls, id)));
            }

            return notificationEntries;
        }

        /// <summary>
        /// Uses the config's Description as the display name when it is set. A missing config or an
        /// empty Description leaves the base name in place.
        /// </summary>
        public override VeltaBex.GUI.Extension.ExtensionInfo GetExtensionInfo(string id)
        {
            var extInfo = base.GetExtensionInfo(id);
            var config = configStore.Get(id);
            if(config != null && !string.IsNullOrEmpty(config.Description))
            {
                extInfo.DisplayName = config.Description;
            }
            return extInfo;
        }

        /// <summary>
        /// Scans all dial plan rules for those whose destination ID equals id. When
        /// isDisabledRuleMatching is false, only enabled rules match; when it is true, every rule
        /// matches whatever its state. An empty list is returned when nothing matches.
        /// </summary>
        private List<RuleInfo> GetMatchVoiceMailRules(string id, bool isDisabledRuleMatching)
        {
            var rules = DialplanConfigStore.GetAll();
            {
                var matches = from ruleInfo in rules
                              where (isDisabledRuleMatching || ruleInfo.RuleEnabled) && ruleInfo.Destination.DestinationId == id
                              select ruleInfo;
                return matches.ToList();
            }
        }
    }
}
