using System;

namespace GarmeNia
{
    /// <summary>
    /// The operating system the process runs on, read from Environment.
    /// </summary>
    public static class OSVersionInfo
    {
        public enum SoftwareArchitecture { Unknown, X86, X64 }

        public static string Name { get { return Environment.OSVersion.Platform.ToString(); } }
        public static string Edition { get { return string.Empty; } }
        public static string ServicePack { get { return Environment.OSVersion.ServicePack; } }
        public static string VersionString { get { return Environment.OSVersion.VersionString; } }
        public static SoftwareArchitecture OSBits { get { return Environment.Is64BitOperatingSystem ? SoftwareArchitecture.X64 : SoftwareArchitecture.X86; } }
        public static SoftwareArchitecture ProcessorBits { get { return OSBits; } }
        public static SoftwareArchitecture ProgramBits { get { return Environment.Is64BitProcess ? SoftwareArchitecture.X64 : SoftwareArchitecture.X86; } }
    }
}
