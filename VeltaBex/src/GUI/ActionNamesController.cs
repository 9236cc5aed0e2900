/*
 * Holds action name constants and builds PostURL targets for the extensions and outside lines grid
 * index actions, a new PostURL per access.
 */
using EltaTor;

namespace VeltaBex.GUI {
    public class ActionNamesController
    {
        public const string DetailsAction = "DetailsIndex";
        public const string CreateNewAction = "CreateNew";
        public const string CreateNewUserInstallAction = "CreateNewUserInstall";

        public static PostURL ExtensionsGridAction => new PostURL("Index", "Extensions", null);
        public static PostURL OutsideLinesGridAction => new PostURL("Index", "OutsideLines", null);
    }
}
