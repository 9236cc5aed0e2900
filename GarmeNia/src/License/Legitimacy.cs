namespace GarmeNia.License
{
    /// <summary>
    /// Limits granted by the current license state; -1 means no limit.
    /// </summary>
    public class Legitimacy
    {
        public int MaxConcurrentCall { get; set; }

        public int MaxExtensionNumber { get; set; }

        public int MaxLineNumber { get; set; }

        public int MaxSMSPerMinute { get; set; }

        /// <summary>
        /// Days the program may run in this state; -1 means no limit.
        /// </summary>
        public int ProgramTime { get; set; }
    }
}
