/*
 * Binds the native EtherCAT library at run time and exposes its exports as instance methods. The
 * static constructor calls Initialize, which reuses the module if the current process's module
 * list already contains it, or loads it otherwise. Initialize then resolves each export by name
 * into a static Cdecl delegate. The constructor next calls the library's init export and registers
 * its shutdown export for process exit. Instance methods only forward their arguments to these
 * shared delegates, so every instance uses the same module. CollectModules, with the nested Native
 * and Module types, lists the process's modules for the IsLoaded check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Common;
using Strings;

namespace VirtualControlPanel.Communications.EtherCAT
{
    public class EtherCATWrapper
    {
        /// <summary>
        /// Module handle that every delegate below is resolved from.
        /// </summary>
        private static volatile IntPtr _libModule;
        /// <summary>
        /// Each delegate field stays null until Initialize resolves it. The fields are static and
        /// shared by all instances.
        /// </summary>
        private static InitializeDelegate _init;
        private static ShutdownDelegate _close;
        private static SetSlaveStateDelegate _setState;
        private static ReconfigDelegate _config;

        private static ConnectDelegate _Connect;
        private static DisconnectDelegate _Disconnect;
        private static ReadDelegate _Read;
        private static WriteDelegate _Write;
        private static GetDeviceInfoDelegate _getDeviceInfo;
        private static GetReadTimeoutDelegate _getTimeout;

        /// <summary>
        /// All delegates use Cdecl to match the library's exports. Strings are marshalled as ANSI,
        /// the default char set for UnmanagedFunctionPointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void InitializeDelegate();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int ReconfigDelegate(string deviceName);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int ConnectDelegate(string deviceName, int readTimeOut, int writeTimeOut);

        /// <summary>
        /// size is passed by reference so the library can update it. buf must be allocated by the
        /// caller before the call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int ReadDelegate(string deviceName, uint deviceNum, int index, ref int size, byte[] buf);

        /// <summary>
        /// sTmp receives text from the library, so the caller sets its capacity before the call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int GetDeviceInfoDelegate(string s, uint deviceNum, int ParamNum, StringBuilder sTmp);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int GetReadTimeoutDelegate(string s);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ShutdownDelegate();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void SetSlaveStateDelegate(string deviceName, uint deviceNum, ushort state);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate void DisconnectDelegate(string deviceName);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int WriteDelegate(string deviceName, uint deviceNum, int index, int size, byte[] buf);

        /// <summary>
        /// Runs once, before the class is first used. _init and _close exist only after Initialize,
        /// so Initialize must run before the init call and before the exit handler is registered.
        /// </summary>
        static EtherCATWrapper()
        {
            Initialize();
            _init();
            // Runs the library's shutdown export when the process exits normally.
            AppDomain.CurrentDomain.ProcessExit += OnExitByEtherCAT;
        }

        public EtherCATWrapper()
        {
        }

        private static void OnExitByEtherCAT(object sender, EventArgs e)
        {
            _close();
        }

        public int GetTimeout(string s)
        {
            return _getTimeout(s);
        }

        /// <summary>
        /// Connect, Read and Write return the library's result codes unchanged.
        /// </summary>
        public int Connect(string s, int readTimeOut, int writeTimeOut)
        {
            return _Connect(s, readTimeOut, writeTimeOut);
        }

        /// <summary>
        /// The native disconnect returns nothing, so this method always returns true.
        /// </summary>
        public bool Disconnect(string s)
        {
            _Disconnect(s);
            return true;
        }

        public int Read(string s, uint deviceNum, int Index, ref int size, byte[] buf)
        {
            return _Read(s, deviceNum, Index, ref size, buf);
        }

        public int Write(string s, uint deviceNum, int Index, int size, byte[] buf)
        {
            return _Write(s, deviceNum, Index, size, buf);
        }

        /// <summary>
        /// Param is passed as its enum number, so DeviceInfoParam's values must equal the library's
        /// parameter numbers.
        /// </summary>
        public int GetDeviceInformation(string s, uint deviceNum, DeviceInfoParam Param, StringBuilder sTmp)
        {
            return _getDeviceInfo(s, deviceNum, (int)Param, sTmp);
        }

        /// <summary>
        /// Queries the State parameter and uses only the text placed in sTmp. Enum.TryParse accepts
        /// a member name or any number, so "Operational" and "8" both give 8, "99" gives 99, and
        /// text that does not parse gives -1.
        /// </summary>
        public int GetEtherCATSlaveState(string s, uint deviceNum, StringBuilder sTmp)
        {
            _getDeviceInfo(s, deviceNum, (int)DeviceInfoParam.State, sTmp);
            return Enum.TryParse(sTmp.ToString(), out SlaveState slaveState) ? (ushort)slaveState : -1;
        }

        public void SetEtherCATSlaveState(string s, uint deviceNum, ushort state)
        {
            _setState(s, deviceNum, state);
        }

        public int Reconfig(string s)
        {
            return _config(s);
        }

        /// <summary>
        /// When IsLoaded finds the library already mapped, this takes its handle through
        /// GetModuleHandle; otherwise it loads the library and throws on a zero handle. Exports are
        /// resolved one at a time with a log line after each, so the last log line shows how far it
        /// got. Any exception is logged with GetText27 and not rethrown, and fields not yet
        /// resolved stay null.
        /// </summary>
        private static void Initialize()
        {
            try
            {
                if (!IsLoaded())
                {
                    _libModule = Kernel32.LoadLibrary(StringTable.GetText6());
                    if (_libModule == IntPtr.Zero) throw new Exception();
                }
                else
                {
                    _libModule = Native.GetModuleHandle(StringTable.GetText6());
                }
                _init = GetDelegateForFunctionPointer<InitializeDelegate>(_libModule, StringTable.GetText7());
                AppLogger.LogInfo(StringTable.GetText8());
                _setState = GetDelegateForFunctionPointer<SetSlaveStateDelegate>(_libModule, StringTable.GetText9());
                AppLogger.LogInfo(StringTable.GetText10());
                _config = GetDelegateForFunctionPointer<ReconfigDelegate>(_libModule, StringTable.GetText11());
                AppLogger.LogInfo(StringTable.GetText12());
                _close = GetDelegateForFunctionPointer<ShutdownDelegate>(_libModule, StringTable.GetText13());
                AppLogger.LogInfo(StringTable.GetText14());
                _Connect = GetDelegateForFunctionPointer<ConnectDelegate>(_libModule, StringTable.GetText15());
                AppLogger.LogInfo(StringTable.GetText16());
                _Disconnect = GetDelegateForFunctionPointer<DisconnectDelegate>(_libModule, StringTable.GetText17());
                AppLogger.LogInfo(StringTable.GetText18());
                _Read = GetDelegateForFunctionPointer<ReadDelegate>(_libModule, StringTable.GetText19());
                AppLogger.LogInfo(StringTable.GetText20());
                _Write = GetDelegateForFunctionPointer<WriteDelegate>(_libModule, StringTable.GetText21());
                AppLogger.LogInfo(StringTable.GetText22());
                _getDeviceInfo = GetDelegateForFunctionPointer<GetDeviceInfoDelegate>(_libModule, StringTable.GetText23());
                AppLogger.LogInfo(StringTable.GetText24());
                _getTimeout = GetDelegateForFunctionPointer<GetReadTimeoutDelegate>(_libModule, StringTable.GetText25());
                AppLogger.LogInfo(StringTable.GetText26());
            }
            catch (Exception exception)
            {
                AppLogger.LogException(exception, StringTable.GetText27());
            }
        }

        /// <summary>
        /// Looks up the export by name and wraps it as delegate type T. A missing export, or any
        /// failure here, is replaced by a plain Exception, which Initialize catches.
        /// </summary>
        private static T GetDelegateForFunctionPointer<T>(IntPtr _libModule, string _functionName)
        {
            try
            {
                IntPtr intPtr = Kernel32.GetProcAddress(_libModule, _functionName);
                if (intPtr == IntPtr.Zero)
                {
                    throw new Exception();
                }
                T t = (T)Convert.ChangeType(Marshal.GetDelegateForFunctionPointer(intPtr, typeof(T)), typeof(T));
                if (t == null)
                {
                    throw new Exception();
                }
                return t;
            }
            catch (Exception)
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Compares only the file name of each module, case-insensitively, by lower-casing both
        /// sides.
        /// </summary>
        private static bool IsLoaded()
        {
            List<Module> retModules = CollectModules(Process.GetCurrentProcess());
            foreach (var module in retModules)
                if (StringTable.GetText6().ToLower() == module.ModuleName.ToLower())
                    return true;
            return false;
        }

        /// <summary>
        /// Uses two calls. The first EnumProcessModulesEx call, with an empty array, only reports
        /// the byte count needed, and the second fills count / IntPtr.Size handles. For example, 20
        /// modules in a 64-bit process report 160 bytes, which gives 20 slots. If either call
        /// fails, the list is empty.
        /// </summary>
        public static List<Module> CollectModules(Process process)
        {
            var retModules = new List<Module>();
            var phModules = new IntPtr[0];

            var count = 0;
            //获取模块个数
            if (!Native.EnumProcessModulesEx(process.Handle, phModules, 0, out count, (uint)Native.ModuleFilter.All))
            {
                return retModules;
            }

            // count is in bytes, not in modules.
            var modulesCount = count / IntPtr.Size;
            phModules = new IntPtr[modulesCount];
            if (Native.EnumProcessModulesEx(process.Handle, phModules,
                count, out count, (uint)Native.ModuleFilter.All))
            {
                for (int i = 0; i < modulesCount; i++)
                {
                    // Holds the module's full path up to this 1024-char capacity, and only the
                    // file name part is kept.
                    var retName = new StringBuilder(1024);
                    Native.GetModuleFileNameEx(process.Handle, phModules[i], retName, (uint)retName.Capacity);
                    var moduleName = Path.GetFileName(retName.ToString());
                    var modinfo = new Native.ModuleInformation();
                    Native.GetModuleInformation(process.Handle, phModules[i], out modinfo, (uint)(IntPtr.Size * (phModules.Length)));
                    var module = new Module(moduleName, modinfo.lpBaseOfDll, modinfo.SizeOfImage);
                    retModules.Add(module);
                }
            }
            return retModules;
        }

        /// <summary>
        /// P/Invoke declarations used by CollectModules and by Initialize.
        /// </summary>
        public class Native
        {
            /// <summary>
            /// 枚举进程的模块
            /// </summary>
            [DllImport("psapi.dll")]
            public static extern bool EnumProcessModulesEx(
            IntPtr hProcess,//被查询进程句柄
            [In][Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.SysInt)] IntPtr[] lphModule,// 指向HMODULE数组的指针
            int cb,//数组大小
            [MarshalAs(UnmanagedType.U4)] out int lpcbNeeded,//存放数组所需大小
            uint dwFilterFlag);//模块过滤选项

            /// <summary>
            /// 获取文件名称
            /// </summary>
            /// <param name="hModule">块句柄</param>
            [DllImport("psapi.dll")]
            public static extern uint GetModuleFileNameEx(IntPtr hProcess, IntPtr hModule, [Out] StringBuilder lpBaseName, [In][MarshalAs(UnmanagedType.U4)] uint nSize);

            /// <summary>
            /// Returns the handle of a module that is already loaded, without loading it or raising
            /// its reference count.
            /// </summary>
            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
            internal static extern IntPtr GetModuleHandle(string lpModuleName);


            /// <summary>
            /// 获取模版基地址
            /// </summary>
            [DllImport("psapi.dll", SetLastError = true)]
            public static extern bool GetModuleInformation(
            IntPtr hProcess,
            IntPtr hModule,
            out ModuleInformation lpmodinfo,
            uint cb);


            /// <summary>
            /// Filter flags for EnumProcessModulesEx. All (0x03) is Bit32 | Bit64, so both 32-bit
            /// and 64-bit modules are listed.
            /// </summary>
            internal enum ModuleFilter
            {
                Default = 0x00,
                Bit32 = 0x01,
                Bit64 = 0x02,
                All = 0x03,
            }

            /// <summary>
            /// GetModuleInformation fills this struct, so its field order and types must match the
            /// native MODULEINFO layout.
            /// </summary>
            public struct ModuleInformation
            {
                public IntPtr lpBaseOfDll;
                public UInt32 SizeOfImage;
                public IntPtr EntryPoint;
            };
        }

        /// <summary>
        /// Holds one module's file name, base address and image size as collected by
        /// CollectModules.
        /// </summary>
        public class Module
        {
            private string _moduleName;
            private IntPtr _baseAddress;
            private UInt32 _size;

            public Module(string moduleName, IntPtr baseAddress, UInt32 size)
            {
                ModuleName = moduleName;
                BaseAddress = baseAddress;
                Size = size;
            }

            public string ModuleName
            {
                get { return _moduleName; }
                set { _moduleName = value; }
            }

            public IntPtr BaseAddress
            {
                get { return _baseAddress; }
                set { _baseAddress = value; }
            }

            public UInt32 Size
            {
                get { return _size; }
                set { _size = value; }
            }
        }
    }
}
