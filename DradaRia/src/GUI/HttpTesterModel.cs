/*
 * Carries the API extension IDs, the request-capable commands and the preselected command into the
 * tester view.
 */
namespace DradaRia.GUI
{
    using System.Collections.Generic;
    using VeltaBex.GartaTor;

    public class HttpTesterModel
    {
        public List<string> ApiExtensions { get; set; }

        public List<CommandInfo> Commands { get; set; }

        public string SelectedCommand { get; set; }
    }
}
