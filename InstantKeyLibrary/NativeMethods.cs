using System;
using System.Runtime.InteropServices;

namespace InstantKeyLibrary
{
    /// <summary>
    /// Calls into the firmware's interface library and the Windows power functions.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// The firmware's id of the Instant Key function.
        /// </summary>
        public const int m_int_InstantKey = 1;

        /// <summary>
        /// Function values of the Instant Key, as the firmware takes them; 0 is no function.
        /// </summary>
        public const int m_int_Mute = 1;
        public const int m_int_Splendid = 2;
        public const int m_int_Touchpad = 3;
        public const int m_int_DisplaySwitch = 4;
        public const int m_int_WirelessConsole = 5;
        public const int m_int_PlayPause = 7;

        private const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";
        private const int SE_PRIVILEGE_ENABLED = 0x00000002;
        private const int TOKEN_QUERY = 0x00000008;
        private const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
        private const uint EWX_SHUTDOWN = 0x00000001;
        private const uint EWX_POWEROFF = 0x00000008;
        private const uint SHTDN_REASON_FLAG_PLANNED = 0x80000000;

        /// <summary>
        /// One privilege with its attributes, as AdjustTokenPrivileges takes it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TokenPrivilege
        {
            public int Count;
            public long Luid;
            public int Attributes;
        }

        /// <summary>
        /// Writes value to the firmware function id; nonzero on success.
        /// </summary>
        [DllImport("InstantKeyBios", EntryPoint = "WriteBiosValue")]
        private static extern int WriteBiosValue(int id, int value);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr processHandle, int desiredAccess, out IntPtr tokenHandle);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LookupPrivilegeValue(string systemName, string name, out long luid);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool AdjustTokenPrivileges(IntPtr tokenHandle, bool disableAllPrivileges, ref TokenPrivilege newState, int bufferLength, IntPtr previousState, IntPtr returnLength);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ExitWindowsEx(uint flags, uint reason);

        [DllImport("powrprof.dll", SetLastError = true)]
        private static extern bool SetSuspendState(bool hibernate, bool forceCritical, bool disableWakeEvent);

        /// <summary>
        /// Writes value to the firmware function id; throws when the firmware reports a failure.
        /// </summary>
        public static void WriteToBios(int id, int value)
        {
            if (WriteBiosValue(id, value) == 0)
            {
                throw new InvalidOperationException("Writing " + value + " to firmware function " + id + " failed.");
            }
        }

        /// <summary>
        /// Shuts the computer down, after enabling the shut-down privilege for this process.
        /// </summary>
        public static void SetShutDown()
        {
            IntPtr token;
            if (OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, out token))
            {
                TokenPrivilege privilege = new TokenPrivilege { Count = 1, Attributes = SE_PRIVILEGE_ENABLED };
                LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, out privilege.Luid);
                AdjustTokenPrivileges(token, false, ref privilege, 0, IntPtr.Zero, IntPtr.Zero);
                CloseHandle(token);
            }

            ExitWindowsEx(EWX_SHUTDOWN | EWX_POWEROFF, SHTDN_REASON_FLAG_PLANNED);
        }

        /// <summary>
        /// Hibernates the computer.
        /// </summary>
        public static void SetHibernate()
        {
            SetSuspendState(true, false, false);
        }

        /// <summary>
        /// Puts the computer to sleep.
        /// </summary>
        public static void SetSleep()
        {
            SetSuspendState(false, false, false);
        }
    }
}
