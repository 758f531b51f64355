/*
 * Registers three services with different status and start values, then prints what ServiceChecker
 * reports for each: whether it runs and whether it counts as not disabled. Next it tries
 * StartSchedular on the stopped Schedule service and checks the result with new ServiceChecker
 * instances.
 */
extern alias WindowsHost;

using System;
using Check;
using WindowsHost::System.ServiceProcess;
using Host = WindowsHost::StandIn.WindowsHost;

internal static partial class Program
{
    static partial void RunCheck()
    {
        Host.Reset();
        Host.AddService("Schedule", ServiceControllerStatus.Stopped, 4);
        Host.AddService("Winmgmt", ServiceControllerStatus.Running, 2);
        Host.AddService("VSS", ServiceControllerStatus.Stopped, 3);
        var checker = new ServiceChecker();
        Console.WriteLine($"003 ServiceChecker: running Schedule={checker.IsSchedularStarted()} Winmgmt={checker.IsWmiStarted()} VSS={checker.IsShadowCopyStarted()}, not disabled Schedule={checker.IsSchedularAutoStart()} Winmgmt={checker.IsWmiAutoStart()} VSS={checker.IsShadowAutoStart()}");

        bool started = false;
        // If StartSchedular throws, the assignment never happens, and the next line prints false.
        Try("003 ServiceChecker.StartSchedular() on the disabled Schedule", () => started = checker.StartSchedular());
        Console.WriteLine($"003 StartSchedular() returned {started}; a new ServiceChecker sees Schedule running={new ServiceChecker().IsSchedularStarted()}, not disabled={new ServiceChecker().IsSchedularAutoStart()}");
    }
}
