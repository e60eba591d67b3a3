/*
 * Declares native bindings for server selection, ADI import and export, session logging, alarms,
 * RegisterWithCp registration and message beeps, plus enums whose values are passed to those
 * calls. AdiServerSelect is the one managed helper with logic: it builds a fixed-size buffer,
 * passes it to NETAdiServerSelect by reference and reads the name back. No member keeps state
 * between calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Elneto
{
    public class NetInsiteWrapper
    {
        /// <summary>
        /// importADI hands native code a function pointer to this delegate, so the caller must keep
        /// the delegate instance referenced for as long as native code may invoke it.
        /// </summary>
        public delegate bool ImportAdiCallBackDelegate(string line);
        public enum MessageBeepType
        {
            Default = -1,
            Ok = 0x00000000,
            Error = 0x00000010,
            Question = 0x00000020,
            Warning = 0x00000030,
            Information = 0x00000040,
        }
        [DllImport("InsiteWrapper.dll")]
        public static extern int NETAdiServerSelect(ref ServerData server);
        [System.Runtime.InteropServices.DllImport("InsiteWrapper.dll", EntryPoint = "importADI")]
        public static extern bool importADI(bool overwrite, string DestinationFile, ImportAdiCallBackDelegate del);
        [DllImport("InsiteWrapper.dll")]
        public static extern bool exportADI(string Well, string Run, string DestinationFile);
        [DllImport("adi1497.dll", CallingConvention = CallingConvention.Cdecl)]
        public extern static void SessionLogMessage(
    [MarshalAs(UnmanagedType.LPStr)] string MajorEvent,
    [MarshalAs(UnmanagedType.LPStr)] string MinorEvent,
    [MarshalAs(UnmanagedType.LPStr)] string Message);
        [DllImport("Alarms14.dll")]
        public static extern void AlarmAdd(
            [MarshalAs(UnmanagedType.LPStr)] string Server, 
            [MarshalAs(UnmanagedType.LPStr)] string AppDesc, 
            short Severity, 
            short Category, 
            [MarshalAs(UnmanagedType.LPStr)] string Desc);
        public enum AlarmCategory
        {
            NONE = 0,
            TRIP = 1,
            PIT = 2,
            MAX = 3
        }
        public enum AlarmStatus
        {
            CLEAR_ALL_APP = -1,
            CLEAR = 0,
            DISPLAY = 1,
            WARNING = 5,
            ALARM = 10,
            CRITICAL = 15,
        }

        /// <summary>
        /// The entry point is an exact exported symbol name, so the binding resolves only while the
        /// DLL exports that string.
        /// </summary>
        [DllImport("InsiteUtils1497.dll", EntryPoint = "?RegisterWithCp@@YAHPBDW4CpRegistrationOptions@@PAK2PAX@Z", CallingConvention = CallingConvention.Cdecl)]
        public extern static bool RegisterWithCp([MarshalAs(UnmanagedType.LPStr)] string ProcessName, CpRegistrationOptions Options, IntPtr Key, IntPtr ReceivedFlags, IntPtr TerminateRoutine);
        

        /// <summary>
        /// Passes IntPtr.Zero for Key, ReceivedFlags and TerminateRoutine.
        /// </summary>
        public static bool RegisterWithCp(string ProcessName, CpRegistrationOptions Options)
        {
            return RegisterWithCp(ProcessName, Options, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        }

        [DllImport("InsiteUtils1497.dll", EntryPoint = "?UnRegisterWithCp@@YAHXZ", CallingConvention = CallingConvention.Cdecl)]
        public extern static bool UnRegisterWithCp();

        #region DLL import declarations
        private const string ADI1497 = "adi1497.dll";
        private const string ALARMS14 = "Alarms14.dll";
        private const string INSITEUTILS1497 = "InsiteUtils1497.dll";

        public enum CpRegistrationOptions
        {
            CP_NORESTART = 0,
            CP_RESTART = 1,
            CP_LAYOUT_SENSITIVE = 2,
            CP_ONE_ONLY = 16,
            CP_IDLE_PRIORITY = 256,		// IDLE_PRIORITY_CLASS
            CP_NORMAL_PRIORITY = 512,		// NORMAL_PRIORITY_CLASS
            CP_HIGH_PRIORITY = 768,		// HIGH_PRIORITY_CLASS
            /// <summary>
            /// Start-order values are multiples of 4096; for example, CP_START_ORDER_3 = 3 × 4096 =
            /// 12288. They sit in bits 12–15 and the priority values in bits 8–9, so neither
            /// overlaps the low option bits.
            /// </summary>
            CP_START_ORDER_1 = 4096,
            CP_START_ORDER_2 = 8192,
            CP_START_ORDER_3 = 12288,
            CP_START_ORDER_4 = 16384,
            CP_START_ORDER_5 = 20480,
            CP_START_ORDER_6 = 24576,
            CP_START_ORDER_7 = 28672,
            CP_START_ORDER_8 = 32768,
            CP_START_ORDER_9 = 36864
        }

        [DllImport("InsiteWrapper.dll")]
        public static extern bool InvokeProcessingUsingProcMan(
            [MarshalAs(UnmanagedType.LPStr)] string szServerName,
            uint nProcessType,
            [MarshalAs(UnmanagedType.LPStr)] string szCommandLine);

        #endregion
        #region utilities
        public static void AdiServerSelect(out string servername)
        {
            // Capacity is 100 and "content" is 7 characters. The '\0' makes 8 and 92 '*' fill the
            // rest, so buffer and size are both 100.
            var mystr = new StringBuilder("content", 100);
            mystr.Append('\0');
            mystr.Append('*', mystr.Capacity - 8); // remove initial as many extra spaces as 'content\0'
            ServerData myserver = new ServerData
            {
                buffer = mystr.ToString(),
                size = mystr.ToString().Length
            };
            NETAdiServerSelect(ref myserver);
            // The name is read from the same struct after the call, so it reflects whatever buffer
            // holds once the native call returns.
            servername = myserver.buffer;
        }
        /// <summary>
        /// Fields are laid out sequentially, buffer then size, and that is the layout passed by
        /// reference; reordering them changes what native code sees.
        /// </summary>
        public struct ServerData
        {
            public string buffer;
            public int size;
        }
        /// <summary>
        /// SetLastError lets callers read the Win32 error through Marshal.GetLastWin32Error after a
        /// false return.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool MessageBeep(MessageBeepType type);

        #endregion
    }
}
