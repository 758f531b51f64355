/*
 * Makes sure the Windows Task Scheduler service is running, starting it if needed.
 * StartTaskSchedulerService returns early when IsServiceRunning reports it already running.
 * Otherwise it requires administrator rights, sets the service's registry start mode to automatic,
 * and then starts the service.
 */
using AbCommons.Helpers;
using Microsoft.Win32;

using System;
using System.Security;
using System.ServiceProcess;

namespace AbAutostartManager.Helpers {
  public static class TaskSchedulerServiceHelper {

    private static readonly string _taskSchedulerServiceName = "Schedule";

    public static void StartTaskSchedulerService() {
      if (IsServiceRunning()) {
        return;
      }

      if (!ApplicationContextHelper.IsAdministrator()) {
        throw new SecurityException("You need admin rights to start the TaskSchedulerService");
      }

      RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(
          @"SYSTEM\CurrentControlSet\Services\" + _taskSchedulerServiceName, true);

      if (serviceKey == null) {
        throw new NullReferenceException(@"RegistryKey HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\" + _taskSchedulerServiceName + " could not be opend");
      }

      try {
        object value = serviceKey.GetValue("Start", null);

        // A start mode of 2 (automatic) with the service still stopped means changing the registry
        // cannot help, so it throws instead of trying to start.
        if (value != null && (int)value == 2) {
          throw new ApplicationException("The TaskSchedulerService is set to run in the registry. There seams to be another problem, which causes that it is not running.");
        }

        if (value == null || (int)value != 2) {
          // The start mode is made automatic first, since a disabled service cannot be started.
          serviceKey.SetValue("Start", 2, RegistryValueKind.DWord);
        }
      } finally {
        serviceKey.Close();
      }

      // Start only sends the start request; it returns without waiting for the Running status.
      using (var sc = new ServiceController(_taskSchedulerServiceName)) {
        sc.Start();
      }
    }

    public static bool IsServiceRunning() {
      using (var sc = new ServiceController(_taskSchedulerServiceName)) {
        // Refresh discards cached state so Status reflects the service right now.
        sc.Refresh();
        return sc.Status == ServiceControllerStatus.Running;
      }
    }
  }
}
