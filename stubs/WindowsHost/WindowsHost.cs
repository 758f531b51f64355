// Stand-in for the Windows host itself: the services the service manager knows and the calls
// libadvapi32.dll.so (advapi32.c) forwards here, plus the set-up that tests and examples use.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using Microsoft.Win32;

namespace StandIn
{
    public static class WindowsHost
    {
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";
        private const int ErrorAccessDenied = 5, ErrorServiceDisabled = 1058, ErrorServiceDoesNotExist = 1060;

        private static readonly Dictionary<string, ServiceControllerStatus> _services = new Dictionary<string, ServiceControllerStatus>(StringComparer.OrdinalIgnoreCase);

        private delegate int Callback(IntPtr handle, IntPtr name, uint value, out IntPtr result);
        private static readonly Callback _openManager = OpenManager, _openService = OpenService, _changeConfig = ChangeConfig, _closeHandle = CloseHandle;

        [DllImport("advapi32.dll", EntryPoint = "register_callbacks")]
        private static extern void RegisterCallbacks(Callback openManager, Callback openService, Callback changeConfig, Callback closeHandle);

        [DllImport("libc")]
        private static extern uint geteuid();

        public static void Reset()
        {
            Registry.LocalMachine._node.SubKeys.Clear();
            Registry.LocalMachine._node.Values.Clear();
            _services.Clear();
        }

        public static void AddService(string name, ServiceControllerStatus status, int start)
        {
            _services[name] = status;
            SetStart(name, start);
        }

        internal static IEnumerable<string> ServiceNames
        {
            get { return _services.Keys; }
        }

        internal static ServiceControllerStatus StatusOf(string name)
        {
            if (!_services.TryGetValue(name, out ServiceControllerStatus status))
            {
                throw new InvalidOperationException($"Service {name} was not found on computer '.'.");
            }
            return status;
        }

        // As on Windows, a disabled service cannot be started.
        internal static void StartService(string name)
        {
            StatusOf(name);
            if (Equals(Registry.LocalMachine.OpenSubKey(ServicesKey + name).GetValue("Start"), (int)ServiceStartMode.Disabled))
            {
                throw new InvalidOperationException($"Cannot start service {name} on computer '.'.", new System.ComponentModel.Win32Exception(ErrorServiceDisabled));
            }
            _services[name] = ServiceControllerStatus.Running;
        }

        private static void SetStart(string name, int start)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServicesKey + name))
            {
                key.SetValue("Start", start, RegistryValueKind.DWord);
            }
        }

        internal static void RegisterServiceManager()
        {
            RegisterCallbacks(_openManager, _openService, _changeConfig, _closeHandle);
        }

        // OpenSCManagerW with all access: refused, as on Windows, to a process without administrator
        // (here: root) rights.
        private static int OpenManager(IntPtr handle, IntPtr machineName, uint access, out IntPtr result)
        {
            result = geteuid() == 0 ? (IntPtr)1 : IntPtr.Zero;
            return result == IntPtr.Zero ? ErrorAccessDenied : 0;
        }

        // OpenService: the name arrives as UTF-8 (CharSet.Auto); the handle carries the service name.
        private static int OpenService(IntPtr manager, IntPtr name, uint access, out IntPtr result)
        {
            string serviceName = Marshal.PtrToStringAnsi(name);
            result = _services.ContainsKey(serviceName) ? GCHandle.ToIntPtr(GCHandle.Alloc(serviceName)) : IntPtr.Zero;
            return result == IntPtr.Zero ? ErrorServiceDoesNotExist : 0;
        }

        // ChangeServiceConfig: only the start type is read; SERVICE_NO_CHANGE keeps it.
        private static int ChangeConfig(IntPtr service, IntPtr unused, uint startType, out IntPtr result)
        {
            if (startType != 0xffffffff)
            {
                SetStart((string)GCHandle.FromIntPtr(service).Target, (int)startType);
            }
            result = IntPtr.Zero;
            return 0;
        }

        // CloseServiceHandle: a service handle holds its name, which is released; the manager's is 1.
        private static int CloseHandle(IntPtr handle, IntPtr unused, uint unused2, out IntPtr result)
        {
            if (handle != (IntPtr)1)
            {
                GCHandle.FromIntPtr(handle).Free();
            }
            result = IntPtr.Zero;
            return 0;
        }
    }
}
