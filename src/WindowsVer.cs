using System;
using System.Runtime.InteropServices;

namespace LannoVel
{
    /// <summary>
    /// The system's real version. Environment.OSVersion reports 6.2 on Windows 8.1 and later for
    /// programs without a compatibility manifest, so the version is asked of ntdll first.
    /// </summary>
    public static class WindowsVer
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct OSVERSIONINFOEX
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public ushort wServicePackMajor;
            public ushort wServicePackMinor;
            public ushort wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        [DllImport("ntdll.dll")]
        private static extern int RtlGetVersion(ref OSVERSIONINFOEX versionInfo);

        public static Version GetSystemVersion()
        {
            try
            {
                OSVERSIONINFOEX info = new OSVERSIONINFOEX();
                info.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
                if (RtlGetVersion(ref info) == 0)
                {
                    return new Version(info.dwMajorVersion, info.dwMinorVersion, info.dwBuildNumber);
                }
            }
            catch
            {
            }
            // A system that is not Windows has no Windows version.
            return Environment.OSVersion.Platform == PlatformID.Win32NT ? Environment.OSVersion.Version : new Version(0, 0);
        }
    }

    public static class Is64BitOperatingSystem
    {
        public static bool Is64BitOS
        {
            get { return Environment.Is64BitOperatingSystem; }
        }
    }
}
