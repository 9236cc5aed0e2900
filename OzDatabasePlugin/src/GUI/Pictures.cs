/*
 * Keeps the relative paths of the database icon images as static strings: a general icon and a
 * plain one, plus icons for the enabled, disabled and enabled-with-error states.
 */
namespace OzDatabasePlugin.GUI
{
    static class Pictures
    {
        public static string DBExtensionIcon = @"DllResources/OzDatabasePlugin/GUI/Content/images/database.png";

        public static string DBExtensionEnabledIcon = @"DllResources/OzDatabasePlugin/GUI/Content/images/database_ok.png";

        public static string DBExtensionDisabledIcon = @"DllResources/OzDatabasePlugin/GUI/Content/images/database_disable.png";

        public static string DBExtensionEnabledErrIcon = @"DllResources/OzDatabasePlugin/GUI/Content/images/database_error.png";

        public static string DBExtensionPlainIcon = @"DllResources/OzDatabasePlugin/GUI/Content/images/database_plain.png";

    }
}
