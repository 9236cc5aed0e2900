/*
 * Named string tokens for application messages: unhandled exception, exiting, opening and closing
 * of the browse and save windows, and work start and finish. Each is a distinct GUID-form string,
 * so matching relies on the exact value.
 */
namespace PeltaRen.Model 
{
    public class MessagingConstants
    {
        public const string UnhandledException = "F448D0E1-604D-4D8C-961E-B8F81F5AE5A7";
        public const string Exiting = "9868E7BA-37DF-48E1-8184-FFC0A0ADBEBE";

        // Browse Window
        public const string InitBrowseWindow = "A5E80D00-31C9-4183-B960-F5F84E9F0C86";
        public const string BrowseWindowClosed = "89D55DD7-A2C0-483B-881D-8507DC062BE4";

        // Save Window
        public const string InitSaveWindow = "EC7EB204-7D0E-4E23-A5DA-6FC6F24D9DD8";
        public const string SaveWindowClosed = "650C555C-C1DC-4646-A5DE-A6D87F41A90C";

        // Main Form
        public const string WorkStarted = "5E0B4890-7A03-4D1B-BB0D-B841FC2ED881";
        public const string WorkFinished = "F9560227-954E-416F-812F-A9ED65E305B5";

    }
}
