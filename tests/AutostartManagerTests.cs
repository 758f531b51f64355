/*
 * Tests TaskSchedulerServiceHelper against the in-memory host, with the "Schedule" service's Start
 * value read back through CheckTests.StartOf. A fresh Reset opens each test, and AddService can
 * then overwrite a service already added. Dropping root rights makes the helper see a user without
 * administrator rights.
 */
extern alias WindowsHost;

using System;
using System.Security;
using AbAutostartManager.Helpers;
using Host = WindowsHost::StandIn.WindowsHost;
using WindowsHost::System.ServiceProcess;
using Xunit;

/// <summary>
/// Sharing the "WindowsHost" collection with the other test classes keeps them from running at once
/// on the same static registry and service table.
/// </summary>
[Collection("WindowsHost")]
public class AutostartManagerTests
{
    [Fact]
    public void StartTaskSchedulerServiceDoesNothingWhenTheServiceRuns()
    {
        Host.Reset();
        Host.AddService("Schedule", ServiceControllerStatus.Stopped, 4);
        Assert.False(TaskSchedulerServiceHelper.IsServiceRunning());

        // Re-adding the name replaces its status, so the service now runs while its Start value
        // stays 4.
        Host.AddService("Schedule", ServiceControllerStatus.Running, 4);
        Assert.True(TaskSchedulerServiceHelper.IsServiceRunning());
        TaskSchedulerServiceHelper.StartTaskSchedulerService();
        // A running service is left as it is: the disabled value 4 is not rewritten.
        Assert.Equal(4, CheckTests.StartOf("Schedule"));
    }

    [Fact]
    public void StartTaskSchedulerServiceNeedsAdminRightsSetsTheStartValueAndStartsTheService()
    {
        Host.Reset();
        Host.AddService("Schedule", ServiceControllerStatus.Stopped, 4);

        // Without rights the helper is expected to refuse before touching the registry, so Start
        // keeps 4.
        EffectiveUser.AsNobody(() => Assert.Throws<SecurityException>(() => TaskSchedulerServiceHelper.StartTaskSchedulerService()));
        Assert.Equal(4, CheckTests.StartOf("Schedule"));

        TaskSchedulerServiceHelper.StartTaskSchedulerService();
        Assert.Equal(2, CheckTests.StartOf("Schedule"));
        Assert.True(TaskSchedulerServiceHelper.IsServiceRunning());

        // Already automatic yet stopped: another cause, which rewriting the start value would not mend.
        Host.AddService("Schedule", ServiceControllerStatus.Stopped, 2);
        // The Start value already reads 2, yet the service is still stopped, and the helper is
        // expected to throw instead of starting it.
        Assert.Throws<ApplicationException>(() => TaskSchedulerServiceHelper.StartTaskSchedulerService());
        Assert.False(TaskSchedulerServiceHelper.IsServiceRunning());
    }
}
