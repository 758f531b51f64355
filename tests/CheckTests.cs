/*
 * Tests ServiceChecker and ServiceHelper against the in-memory service table and registry,
 * including the path through advapi32 where start types are changed. Each test first calls
 * Host.Reset() and then adds the services it needs. A Start value of 2 is automatic, 3 counts as
 * not disabled, and 4 is disabled. EffectiveUser switches the effective user away from root for a
 * single call, so that the refused cases can be checked.
 */
extern alias WindowsHost;

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Check;
using WindowsHost::Microsoft.Win32;
using Host = WindowsHost::StandIn.WindowsHost;
using WindowsHost::System.ServiceProcess;
using Xunit;

// EffectiveUser drops the rights of the whole process, so no other test may run meanwhile.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

[Collection("WindowsHost")]
public class CheckTests
{
    /// <summary>
    /// Reads the raw Start value of a service; it is boxed, so tests compare it as object.
    /// </summary>
    internal static object StartOf(string service)
    {
        return Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + service).GetValue("Start");
    }

    [Fact]
    public void ServiceCheckerTellsWhichServicesRunAndWhichAreNotDisabled()
    {
        Host.Reset();
        Host.AddService("Schedule", ServiceControllerStatus.Running, 2);
        Host.AddService("Winmgmt", ServiceControllerStatus.Stopped, 3);
        Host.AddService("VSS", ServiceControllerStatus.Running, 4);
        var checker = new ServiceChecker();

        Assert.Equal(new[] { true, false, true }, new[] { checker.IsSchedularStarted(), checker.IsWmiStarted(), checker.IsShadowCopyStarted() });
        // Winmgmt has Start 3 and still counts as auto start, because only the disabled value 4
        // reads false here.
        Assert.Equal(new[] { true, true, false }, new[] { checker.IsSchedularAutoStart(), checker.IsWmiAutoStart(), checker.IsShadowAutoStart() });
        // Service names are compared without case, so "vss" finds VSS; a name the host lacks is
        // expected to count as not disabled instead of throwing.
        Assert.True(ServiceHelper.serviceDisabled(new ServiceController("vss")));
        Assert.False(ServiceHelper.serviceDisabled(new ServiceController("NoSuchService")));
    }

    [Fact]
    public void ServiceCheckerThrowsForAMissingService()
    {
        Host.Reset();
        // Only a lower-case "schedule" exists. The checker is expected to treat even that as
        // missing for the scheduler, and WMI and shadow copy are missing outright.
        Host.AddService("schedule", ServiceControllerStatus.Running, 2);
        var checker = new ServiceChecker();

        Assert.Equal("schedular", Assert.Throws<ArgumentNullException>(() => checker.IsSchedularStarted()).ParamName);
        Assert.Equal("wmi", Assert.Throws<ArgumentNullException>(() => checker.StartWmi()).ParamName);
        Assert.Equal("shadow", Assert.Throws<ArgumentNullException>(() => checker.IsShadowAutoStart()).ParamName);
    }

    [Fact]
    public void StartMakesTheServiceAutomaticThroughAdvapi32AndStartsIt()
    {
        Host.Reset();
        Host.AddService("Schedule", ServiceControllerStatus.Stopped, 4);
        Host.AddService("Winmgmt", ServiceControllerStatus.Stopped, 3);
        Host.AddService("VSS", ServiceControllerStatus.Running, 4);
        var checker = new ServiceChecker();

        // The status read before Start() is kept until a Refresh, so a started service reports false.
        Assert.False(checker.StartSchedular());
        Assert.False(checker.StartWmi());
        // VSS already runs, so its start reports true even though its Start value was 4
        // (disabled).
        Assert.True(checker.StartShadow());
        // Every call rewrites the Start value to 2 through the advapi32 callbacks, VSS's included.
        Assert.Equal(new object[] { 2, 2, 2 }, new[] { StartOf("Schedule"), StartOf("Winmgmt"), StartOf("VSS") });
        // A new checker reads the status afresh and sees the services it started.
        Assert.True(new ServiceChecker().IsSchedularStarted());
        Assert.True(new ServiceChecker().IsWmiStarted());
    }

    [Fact]
    public void ChangeStartModeThrowsWhenTheServiceManagerCannotBeOpened()
    {
        Host.Reset();
        Host.AddService("Schedule", ServiceControllerStatus.Stopped, 4);
        var service = new ServiceController("Schedule");

        // Opening the service manager fails with access denied; Win32Exception derives from
        // ExternalException, and Start stays 4.
        EffectiveUser.AsNobody(() => Assert.Throws<ExternalException>(() => ServiceHelper.ChangeStartMode(service, ServiceStartMode.Automatic)));
        Assert.Equal(4, StartOf("Schedule"));
    }
}

/// <summary>Drops the process's administrator (root) rights for a while, as a user without them.</summary>
internal static class EffectiveUser
{
    [DllImport("libc", SetLastError = true)]
    private static extern int seteuid(uint euid);

    /// <summary>
    /// Full names of the assemblies already loaded, so each one loads once and reference cycles end
    /// the recursion.
    /// </summary>
    private static readonly HashSet<string> Loaded = new HashSet<string>();

    public static void AsNobody(Action action)
    {
        // Nobody may not read a build folder that only root can enter, so the assemblies are loaded first.
        LoadWithReferences(action.Method.Module.Assembly);
        // seteuid gives 0 on success, so the test stops here if the rights could not be dropped.
        Assert.Equal(0, seteuid(65534));
        try
        {
            action();
        }
        finally
        {
            // This runs even when the action throws; going back to 0 is allowed because the real
            // user id stays root.
            seteuid(0);
        }
    }

    /// <summary>
    /// Loads only the references, walked depth first, because the assembly itself is already
    /// running.
    /// </summary>
    private static void LoadWithReferences(Assembly assembly)
    {
        foreach (var reference in assembly.GetReferencedAssemblies())
        {
            if (Loaded.Add(reference.FullName))
            {
                LoadWithReferences(Assembly.Load(reference));
            }
        }
    }
}
