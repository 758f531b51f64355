/*
 * Changes and reads a Windows service's start type. ChangeStartMode opens the local service
 * control manager, opens the named service with query and change-config access, and calls
 * ChangeServiceConfig with only the start type changed. It closes both handles on every path
 * before returning or throwing. serviceDisabled reads the service's Start value from the registry
 * instead of asking the service manager.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace Check {
	public static class ServiceHelper {
        [DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfig", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool ChangeServiceConfig(
          IntPtr hService,
          uint nServiceType,
          uint nStartType,
          uint nErrorControl,
          string lpBinaryPathName,
          string lpLoadOrderGroup,
          IntPtr lpdwTagId,
          [In] char[] lpDependencies,
          string lpServiceStartName,
          string lpPassword,
          string lpDisplayName);

        [DllImport("advapi32.dll", EntryPoint = "OpenService", SetLastError = true, CharSet = CharSet.Auto)]
        static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, uint dwDesiredAccess);

        [DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr OpenSCManager(string machineName, string databaseName, uint dwAccess);

        [DllImport("advapi32.dll", EntryPoint = "CloseServiceHandle", SetLastError = true)]
        static extern bool CloseServiceHandle(IntPtr hSCObject);

        /// <summary>
        /// Passed for the service type and error control so that ChangeServiceConfig leaves them as
        /// they are; the null strings and pointers leave the other settings unchanged too.
        /// </summary>
        const uint SERVICE_NO_CHANGE = 0xffffffff;
        const uint SERVICE_QUERY_CONFIG = 0x00000001;
        const uint SERVICE_CHANGE_CONFIG = 0x00000002;
        const uint SC_MANAGER_ALL_ACCESS = 0x000F003F;

        public static void ChangeStartMode(ServiceController svc, ServiceStartMode mode) {
            // Null machine and database names select the local machine and its default services
            // database.
            IntPtr scManagerHandle = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS);
            if (scManagerHandle == IntPtr.Zero) {
                throw new ExternalException("Open Service Manager Error");
            }

            IntPtr serviceHandle =
              OpenService(
                scManagerHandle,
                svc.ServiceName,
                SERVICE_QUERY_CONFIG | SERVICE_CHANGE_CONFIG );
            if (serviceHandle == IntPtr.Zero) {
                // Only the manager handle exists at this point, so only that handle is closed
                // before throwing.
                CloseServiceHandle(scManagerHandle);
                throw new ExternalException("Open Service Error");
            }

            // The ServiceStartMode enum values match the Win32 start types, so Automatic (2) is
            // passed as SERVICE_AUTO_START.
            if (!ChangeServiceConfig(
                serviceHandle,
                SERVICE_NO_CHANGE,
                    (uint)mode,
                SERVICE_NO_CHANGE,
                null,
                null,
                IntPtr.Zero,
                null,
                null,
                null,
                null )) {
                // The error code is read before CloseServiceHandle, because those calls can
                // overwrite the thread's last Win32 error.
                Win32Exception exc = new Win32Exception(Marshal.GetLastWin32Error());
                CloseServiceHandle(serviceHandle);
                CloseServiceHandle(scManagerHandle);
                throw new ExternalException("Could not change service start type: " + exc.Message);
            }
            CloseServiceHandle(serviceHandle);
            CloseServiceHandle(scManagerHandle);
        }

        public static bool serviceDisabled(ServiceController controller) {
            if (controller == null) {
                return false;
            }
            else {
                string key = @"SYSTEM\CurrentControlSet\services\" + controller.ServiceName;
                // Opened read-only; a missing key gives null, and the method then returns false.
                RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(key, false);
                if (serviceKey != null) {
                    object val = serviceKey.GetValue("Start");
                    serviceKey.Close();
                    // A Start value of 4 means disabled; other values such as 2 (automatic) or 3
                    // (manual) give false.
                    if (val != null && val.ToString() == "4") {
                        return true;
                    }
                }
                    
            }
            return false;

        }

	}

}
