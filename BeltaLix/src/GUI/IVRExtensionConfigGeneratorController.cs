/*
 * Serves the list of script commands for the editor: on a POST it asks a WCF GUI service for every
 * command description, filters some out, and returns the rest as JSON. The result maps each
 * command name to its parameter names. The configuration page plumbing comes from the generic base
 * controller, which is pointed at the details page by that controller's name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BeltaLix.GUI.Model;
using VeltaBex;
using VeltaBex.Config.GartatorExtension;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.GartaTor;
using EltaTor;

namespace BeltaLix.GUI
{
    [ControllerExport("GartaTorExtensionConfigGenerator")]
    public class IVRExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<GartaTorExtensionConfig, GartaTorExtensionConfig, IExtensionGUIService<GartaTorExtensionConfig>>
    {
        public const string Name = "GartaTorExtensionConfigGenerator";
        /// <summary>
        /// Commands with these exact names, compared case-sensitively, never reach the editor's
        /// list.
        /// </summary>
        private static readonly string[] excludedGartatorCommands = new[] { "AddConfig", "GetConfig", "RemoveConfig", "ModifyConfig", "CallSetup", "GenerateSecurityToken", "GetAddressbookProviders", "GetAddressbook", "Route", "ListActiveCalls", "ListExtensionTypes", "ListExtensions", "MoveFile", "DeleteFile" };
        private IHttpGUIService httpGuiService;

        public IVRExtensionConfigGeneratorController()
            : base()
        {
            httpGuiService = CreateWCFService<IHttpGUIService>();
        }

        public override string GetDetailsControllerName
        {
            get { return IVRExtensionDetailsController.ControllerName; }
        }

        [HttpPost]
        public JsonResult GetGartatorInfo()
        {
            List<CommandInfo> commandInfos = httpGuiService.GetCommandInfos();
            var gartatorInfos = new Dictionary<string, GartatorInfo>();
            foreach (CommandInfo info in commandInfos)
            {
                // A command is skipped if any parameter name contains "callid" in any case; for
                // example, a parameter "CallID" drops the whole command. When two commands share a
                // name, the first one wins.
                if (!info.CommandParams.Any(c => c.Name.ToLower().Contains("callid")) &&  !gartatorInfos.ContainsKey(info.Name) && !excludedGartatorCommands.Any( o => o == info.Name))
                {
                    gartatorInfos.Add(info.Name, new GartatorInfo(info.Name, info.CommandParams.Select(p => p.Name).ToList()));
                }
            }

            return Json(gartatorInfos);
        }
    }
}
