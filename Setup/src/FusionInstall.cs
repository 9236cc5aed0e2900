// FusionInstall: Setup's own missing helper (MainWindow imports its namespace). It adds, finds and
// removes assemblies in the Global Assembly Cache through the Windows fusion API (fusion.dll,
// IAssemblyCache), so it works on Windows only, like the rest of Setup.
using System;
using System.Runtime.InteropServices;

namespace Awesomium.Windows
{
    static class FusionInstall
    {
        /// <summary>Installs the assembly file, replacing one already there; 0 means success.</summary>
        public static int AddAssemblyToCache(string assemblyPath)
        {
            return GetCache().InstallAssembly(2 /* IASSEMBLYCACHE_INSTALL_FLAG_FORCE_REFRESH */, assemblyPath, IntPtr.Zero);
        }

        /// <summary>Removes the assembly by name; 0 means success.</summary>
        public static int RemoveAssemblyFromCache(string assemblyName)
        {
            uint disposition;
            return GetCache().UninstallAssembly(0, assemblyName, IntPtr.Zero, out disposition);
        }

        /// <summary>Returns the path of the assembly in the cache; throws when it is not there.</summary>
        public static string QueryAssemblyInfo(string assemblyName)
        {
            var info = new ASSEMBLY_INFO { cbAssemblyInfo = (uint)Marshal.SizeOf(typeof(ASSEMBLY_INFO)), cchBuf = 1024 };
            info.pszCurrentAssemblyPathBuf = new string('\0', (int)info.cchBuf);
            Marshal.ThrowExceptionForHR(GetCache().QueryAssemblyInfo(0, assemblyName, ref info));
            return info.pszCurrentAssemblyPathBuf;
        }

        static IAssemblyCache GetCache()
        {
            IAssemblyCache cache;
            Marshal.ThrowExceptionForHR(CreateAssemblyCache(out cache, 0));
            return cache;
        }

        [DllImport("fusion.dll")]
        static extern int CreateAssemblyCache(out IAssemblyCache cache, uint reserved);

        [ComImport, Guid("e707dcde-d1cd-11d2-bab9-00c04f8eceae"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface IAssemblyCache
        {
            [PreserveSig] int UninstallAssembly(uint flags, [MarshalAs(UnmanagedType.LPWStr)] string assemblyName, IntPtr refData, out uint disposition);
            [PreserveSig] int QueryAssemblyInfo(uint flags, [MarshalAs(UnmanagedType.LPWStr)] string assemblyName, ref ASSEMBLY_INFO info);
            [PreserveSig] int CreateAssemblyCacheItem(uint flags, IntPtr reserved, out object item, [MarshalAs(UnmanagedType.LPWStr)] string assemblyName);
            [PreserveSig] int CreateAssemblyScavenger(out object scavenger);
            [PreserveSig] int InstallAssembly(uint flags, [MarshalAs(UnmanagedType.LPWStr)] string manifestFilePath, IntPtr refData);
        }

        [StructLayout(LayoutKind.Sequential)]
        struct ASSEMBLY_INFO
        {
            public uint cbAssemblyInfo;
            public uint dwAssemblyFlags;
            public ulong uliAssemblySizeInKB;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszCurrentAssemblyPathBuf;
            public uint cchBuf;
        }
    }
}
