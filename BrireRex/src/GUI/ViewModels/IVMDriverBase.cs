/*
 * View-model contract for a driver settings page, joining the base extension and generated-config
 * interfaces with phone number, delivery-report, charset policy and submit-timeout settings.
 */
using VeltaBex.Config;
using PridaRa.Config;

namespace BrireRex.GUI.ViewModels
{
    interface IVMDriverBase : IBaseExtensionConfig, VeltaBex.GUI.ConfigGenerator.IConfigModel, VeltaBex.GUI.ConfigGenerator.IMessageHandlerConfig
    {
        string PhoneNumber { get; set; }


        bool DeliveryReportRequired { get; set; }


        CharsetSelectionPolicy CharsetSelectionPolicy { get; set; }


        int SubmitTimeOut { get; set; }


        SmppSubmitTimeOutAction SubmitTimeOutAction { get; set; }
    }
}
