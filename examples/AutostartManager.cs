/*
 * Resets the Windows host the WindowsHost alias refers to and registers a stopped Schedule service
 * with start value 4. It then asks TaskSchedulerServiceHelper to start that service, prints the
 * service's registry Start value and running state, and tries the start once more. Each call goes
 * through Try, so a thrown exception becomes a printed line.
 */
extern alias WindowsHost;

using System;
using AbAutostartManager.Helpers;
using WindowsHost::Microsoft.Win32;
using WindowsHost::System.ServiceProcess;
using Host = WindowsHost::StandIn.WindowsHost;

internal static partial class Program
{
    static partial void RunAutostartManager()
    {
        Host.Reset();
        Host.AddService("Schedule", ServiceControllerStatus.Stopped, 4);
        Try("005 TaskSchedulerServiceHelper.StartTaskSchedulerService() on the disabled Schedule", TaskSchedulerServiceHelper.StartTaskSchedulerService);
        object start = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Schedule").GetValue("Start");
        Console.WriteLine($"005 Start value now {start}, IsServiceRunning()={TaskSchedulerServiceHelper.IsServiceRunning()}");
        // The second call shows how the helper behaves once the first call has already run.
        Try("005 StartTaskSchedulerService() again", TaskSchedulerServiceHelper.StartTaskSchedulerService);
    }
}
