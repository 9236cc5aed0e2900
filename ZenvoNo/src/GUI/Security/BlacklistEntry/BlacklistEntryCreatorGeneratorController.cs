/*
 * Registers a second blacklist-entry controller under the name BlacklistEntryCreatorGenerator,
 * which uses only the base conversion. After save or cancel it returns to the Security submenu of
 * the preferences bar.
 */
using ZenvoNo.GUI.Security.Blacklist;
using ZenvoNo.GUI.Security.Interfaces;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;

namespace ZenvoNo.GUI.Security.BlacklistEntry
{
    [ControllerExport(Name)]
    class BlacklistEntryCreatorGeneratorController : BaseEntityConfigGeneratorController<BlacklistEntryConfig, BlacklistEntryGeneratorModel, IBlacklistGUIService>
    {
        public const string Name = "BlacklistEntryCreatorGenerator";

        public override string GetDetailsControllerName { get { return Name; } }
        public override string PostRedirectUrl { get { return "/PreferencesBar/Index?subMenu=Security&isAjaxRequest=true"; } }
        public override string CancelRedirectUrl { get { return PostRedirectUrl; } }
    }
}
