namespace BrireRex.GUI.Views
{
    using System.Web.Mvc;
    using BrireRex.GUI.ViewModels;
    using EltaTor.ConfigGenerator;

    /// <summary>
    /// The port picker of the GSM modem form: the serial ports found on this computer
    /// (PortNames), posted as SelectedPortName.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/GsmModemDetector.cshtml")]
    public class GsmModemDetector : System.Web.Mvc.WebViewPage<ConfigGeneratorModel>
    {
        public override void Execute()
        {
            var model = (VmGsmModemDriver2)Model.OriginalModel;

            WriteLiteral("<label for=\"SelectedPortName\">Port</label>\r\n");
            WriteLiteral("<select id=\"SelectedPortName\" name=\"SelectedPortName\">\r\n");
            foreach (string port in model.PortNames)
            {
                WriteLiteral("    <option value=\"");
                Write(port);
                WriteLiteral(port == model.SelectedPortName ? "\" selected=\"selected\">" : "\">");
                Write(port);
                WriteLiteral("</option>\r\n");
            }
            WriteLiteral("</select>\r\n");
            if (model.PortNames.Count == 0)
            {
                WriteLiteral("<span class=\"description\">No serial port was found on this computer.</span>\r\n");
            }
        }
    }
}
