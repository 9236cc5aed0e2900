/*
 * Translates between the stored GSM modem driver config and its form view model, and serves the
 * JSON actions the config page uses to run modem autodetection through GUIService.
 * GetModelFromConfig fills the form, reading the serial port list live and splitting the single
 * flow-control value into hardware and software options. GetConfigFromModel reverses this through
 * ConvertToNormalHandshake. Autodetection is started with AutoDetectGsmModem, polled with
 * GetGsmModemDetectionResult and ended with AutoDetectGsmModemStop, all keyed by driver id.
 */
using System;
using System.ComponentModel.Composition;
using System.Web;
using System.Web.Mvc;
using VeltaBex.Message;
using PridaRa.Config;
using BrireRex.GUI.Controllers;
using BrireRex.GUI.ViewModels;
using EltaTor;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using BrireRex.Drivers.GsmModem.Detection;
using System.IO.Ports;
using VeltaBex.GUI.ConfigGenerator;
using PridaRa;

namespace BrireRex.GUI.Controllers
{
    [ControllerExport(ControllerName)]
    internal class SmsGsmExtensionConfigGeneratorController : BaseMessageHandlerConfigGeneratorController<ConfigGSMModemDriver, VmGsmModemDriver2, IGsmModemGUIService>
    {
        /// <summary>
        /// Shared by the export attribute above and by
        /// SmsGsmDetailsController.ConfigControllerName, so the two stay linked when it changes.
        /// </summary>
        public const string ControllerName = "SmsGsmConfigGenerator";

        public override string GetDetailsControllerName
        {
            get { return SmsGsmDetailsController.ControllerName; }
        }

        protected override ConfigGSMModemDriver GetConfigFromModel(VmGsmModemDriver2 model, ConfigGSMModemDriver storedConfig, FormCollection receivedData)
        {
            // The base call produces the config first, and the lines below overwrite only the
            // modem-specific fields on it.
            ConfigGSMModemDriver config = base.GetConfigFromModel(model, storedConfig, receivedData);
            // The cast relies on the view model charset values matching SupportedCharaterSets
            // numerically.
            config.PreferedCharset = (SupportedCharaterSets)model.PreferedCharset;
            // The enum's numeric value is stored as the baud rate and GetModelFromConfig casts it
            // back, so each BaudRates member must carry the rate it names.
            config.PortSettings.BaudRate = (int)model.BaudRate;
            // The form's two handshake selections are folded into one Handshake value; see
            // ConvertToNormalHandshake for the combinations.
            config.PortSettings.FlowControl = this.ConvertToNormalHandshake(model.HwHandshake, model.SwHandshake);
            config.PortSettings.PortName = model.SelectedPortName;
            // A new line starts enabled. An edited line keeps its stored enabled flag, since the
            // form does not carry it.
            config.Enabled = storedConfig == null || storedConfig.Enabled;
            return config;
        }
        protected override VmGsmModemDriver2 GetModelFromConfig(ConfigGSMModemDriver config, IGsmModemGUIService guiService)
        {
            VmGsmModemDriver2 model = base.GetModelFromConfig(config, guiService);
            // The charset is cast onto the modem-specific enum, the reverse of the cast in
            // GetConfigFromModel.
            model.PreferedCharset = (SupportedCharaterSetsGSMMODEM)config.PreferedCharset;
            model.BaudRate = (BaudRates)config.PortSettings.BaudRate;
            SetHandshakeinModel(model, config);
            // The port list is read live each time the page is built.
            model.PortNames = GsmModemDetector.CheckAvailableSerialPorts();
            // The stored port name is kept even when that port is not in the list just read.
            model.SelectedPortName = config.PortSettings.PortName;
            return model;
        }

        /// <summary>
        /// Polled by the config page. The JSON state is the DetectState name, such as Processing,
        /// CompletedNotFound, Completed or Canceled, and the log lines are sent on every call.
        /// </summary>
        public ActionResult GetGsmModemDetectionResult(string driverId)
        {
            try
            {
                var res  = this.GUIService.GetGsmModemDetectionResult(driverId);

                // Port settings are included only when a modem was found.
                if (res.PortSettings == null)
                {
                    return base.Json(new
                    {
                        state = res.State.ToString(),
                        logentries = res.logentries,
                    }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    // This shape adds baudRate, flowControl and smsCAddress from the result, so
                    // the client gets port values only for a found modem.
                    return base.Json(new
                    {
                        state = res.State.ToString(),
                        logentries = res.logentries,
                        baudRate = res.PortSettings.BaudRate,
                        flowControl = res.PortSettings.FlowControl,
                        smsCAddress = res.SmsCAddress,
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception)
            {
                // Any failure is reported as Completed with an empty log, so the polling page
                // stops instead of retrying.
                return base.Json(new
                {
                    state = GsmModemAutodetectionResult.DetectState.Completed.ToString(),
                    logentries = new string[0],
                }, JsonRequestBehavior.AllowGet);
            }
        }
        /// <summary>
        /// Answers Started when the service accepts the request. A false return and an exception
        /// both answer Aborted, so the page cannot tell the two apart.
        /// </summary>
        public ActionResult AutoDetectGsmModem(string driverId, string portName)
        {
            try
            {
                var res = this.GUIService.AutodetectGsmModem(driverId,portName);

                return base.Json(new
                {
                    state = res ? "Started" : "Aborted"
                }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception)
            {
                return base.Json(new
                {
                    state = "Aborted"
                }, JsonRequestBehavior.AllowGet);
            }
        }
        /// <summary>
        /// Returns nothing to the page, and unlike the other two actions it does not catch
        /// exceptions from the service.
        /// </summary>
        public void AutoDetectGsmModemStop(string drvId, string portName)
        {
            this.GUIService.AutodetectGsmModemStop(drvId,portName);
        }

        /// <summary>
        /// Splits the single serial Handshake value into separate hardware and software options for
        /// the form. ConvertToNormalHandshake does the reverse.
        /// </summary>
        private void SetHandshakeinModel(VmGsmModemDriver2 model, ConfigGSMModemDriver config)
        {
            // A FlowControl value outside these four cases leaves both model fields as they were.
            switch (config.PortSettings.FlowControl)
            {
                case Handshake.None:
                    model.HwHandshake = HwHandshake.None;
                    model.SwHandshake = SwHandshake.None; break;
                case Handshake.RequestToSend:
                    model.HwHandshake = HwHandshake.RtsCts;
                    model.SwHandshake = SwHandshake.None; break;
                case Handshake.RequestToSendXOnXOff:
                    model.HwHandshake = HwHandshake.RtsCts;
                    model.SwHandshake = SwHandshake.Xonoff; break;
                case Handshake.XOnXOff:
                    model.HwHandshake = HwHandshake.None;
                    model.SwHandshake = SwHandshake.Xonoff; break;
                default: break;
            }
        }
        /// <summary>
        /// Example: RtsCts with Xonoff gives RequestToSendXOnXOff. No hardware and no software
        /// handshake gives None.
        /// </summary>
        private Handshake ConvertToNormalHandshake(HwHandshake hwHandShake, SwHandshake swHandShake)
        {
            // The hardware choice picks the RequestToSend family and the software choice adds
            // XOnXOff. This maps the four form combinations one to one onto the four Handshake
            // values that SetHandshakeinModel reads.
            Handshake conv;
            if (hwHandShake == HwHandshake.RtsCts)
            {
                if (swHandShake == SwHandshake.None)
                {
                    conv = Handshake.RequestToSend;
                }
                else
                {
                    conv = Handshake.RequestToSendXOnXOff;
                }
            }
            else
            {
                if (swHandShake == SwHandshake.None)
                {
                    conv = Handshake.None;
                }
                else
                {
                    conv = Handshake.XOnXOff;
                }
            }
            return conv;
        }
    }

    /// <summary>
    /// Exported both as a controller and as a breadcrumbs controller, so it supplies breadcrumb
    /// labels for its own pages.
    /// </summary>
    [Export(typeof(IBreadCrumbsController))]
    [ControllerExport(ControllerName)]
    internal class SmsGsmDetailsController : SmsCommonDetailsController<ConfigGSMModemDriver, IGsmModemGUIService>, IBreadCrumbsController
    {
        public const string ControllerName = "SmsGsmDetails";
        public const string BreadCrumbsName = "SMS modem";

        protected override string ConfigControllerName
        {
            get { return SmsGsmExtensionConfigGeneratorController.ControllerName; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.GsmModem; }
        }

        /// <summary>
        /// The override adds nothing but the install-page breadcrumb labels; the base action runs
        /// unchanged.
        /// </summary>
        [BreadCrumbsAttribute("Install new outside line", "SMS modem: Install new", ParentOfParent = "Outside lines")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        /// <summary>
        /// Same as CreateNew: the base action runs unchanged and only the breadcrumb labels are
        /// added.
        /// </summary>
        [BreadCrumbsAttribute("Outside lines", "SMS modem")]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }
    }
}
