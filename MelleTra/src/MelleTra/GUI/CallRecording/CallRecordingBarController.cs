/*
 * Builds the call recording details page on top of DetailsController, with the overridden
 * properties supplying fixed values: config generator name, title, icon path, information text and
 * example solution category. CreateModel puts these into a NewDetailsModel as a title category, a
 * manage category of three links, example solutions and an information category. The log name
 * "CallRecordingService" is used in three places: the layout's log action, the Log link and
 * GetLoggerName.
 */
using log4net;
using VeltaBex;
using VeltaBex.GUI;
using System;
using System.Web;
using System.Web.Mvc;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using EltaTor.Templates.EntityDetails;
using EltaTor;
using EltaTor.Helpers;
using EltaTor.ExampleSolutions;

namespace MelleTra.GUI.CallRecording
{
    /// <summary>
    /// The export name matches ControllerName, so both refer to the same controller string.
    /// </summary>
    [ControllerExport("CallRecordingBar")]
    class CallRecordingBarController : DetailsController
    {
        public const string ControllerName = "CallRecordingBar";
        /// <summary>
        /// The text contains HTML anchors to the encryption keys submenu of the security bar and to
        /// its decryption tool download action, so it is markup rather than plain text.
        /// </summary>
        private const string Information = "The call recording feature in Ozeki Phone System XE allows you to create highly customizable" +
                                      " call recording rules. These rules specify what calls will be recorded, and are capable of several" +
                                      " post-recording actions, such as sending the recording in an e-mail message or uploading" +
                                      " the recording to a webserver. You can also encrypt your call recordings using encryption keys" +
                                      " specified under the <a href='/SecurityBar/Index?subMenu=Keys'><b>Encryption keys</b></a> feature." +
                                      " Please <a href='/SecurityBar/DownloadEncryptionTool'><b>click here to download our decryption tool</b></a>" +
                                      " to save and listen to the audio files.";

        protected override string ConfigControllerName
        {
            get { return "CallRecordingConfigGenerator"; }
        }

        protected override string MainTitle
        {
            get { return "Call Recording"; }
        }

        protected override string InformationText
        {
            get { return Information; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.CallRecording; }
        }

        protected override string BasicImage
        {
            get { return "DllResources/MelleTra/GUI/Content/voice_recorder_icon.png"; }
        }

        protected override NewDetailsModel CreateModel()
        {
            // The layout is tied to the "preferences" section and to the CallRecordingService log
            // action, and takes its context controller name from the current ControllerContext.
            DetailsLayoutProperties properties = new DetailsLayoutProperties("preferences", "Preferences", GetLogAction("CallRecordingService"), ControllerNameHelper.GetContextControllerName(ControllerContext));
            var model = new NewDetailsModel(properties);
            
            DetailsTitleModel title = new DetailsTitleModel()
            {
                MainTitle = MainTitle,
                Image = BasicImage,
            }; 

            // Categories are added in a fixed sequence: title, manage, example solutions, then
            // information.
            model.Categories.Add(new DetailsCategory("EntityDetails/Title", title));

            ManageModel manageModel = new ManageModel();
            manageModel.Items.Add(new DetailsPanelLinkItem() { Name = "Setupcallrecording", Image = "/Content/_images/EntityDetails/configure.png", ActionLink = new ActionLink("Setup call recordings", "Index", "CallRecording", null) });
            manageModel.Items.Add(new DetailsPanelLinkItem() { Name = "CallHistory", Image = "/Content/_images/EntityDetails/call_history.png", ActionLink = new ActionLink("Call history", "Index", "CallHistory", null) });
            // This link's logLocation repeats the name used by GetLogAction and GetLoggerName, so
            // changing one without the others would point the page at different logs.
            manageModel.Items.Add(new DetailsPanelLinkItem() { Name = "Log", Image = "/Content/_images/EntityDetails/eventlog.png", ActionLink = new ActionLink("Log", "ShowLog", "Log", new { logLocation = "CallRecordingService", ajax = false }) });
            model.Categories.Add(new DetailsCategory("Manage", "EntityDetails/Manage", manageModel));

            model.Categories.Add(CreateExampleSolutions(null));
            model.Categories.Add(CreateInformation(null));
            
            return model;
        }

        protected override string GetLoggerName(string id)
        {
            // The id is ignored, so every id resolves to the same logger name.
            return "CallRecordingService";
        }
    }
}
