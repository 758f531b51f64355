/*
 * Tests OptimizationSettings and BackupStore against the in-memory registry, using the Trim item,
 * whose DisableDeleteNotification value of 0 means trim is on. The constructor resets the host
 * before each test, and Dispose removes the test's data directory. Changes made through the
 * registry alone must be found by GetDifference and undone by Restore or RestoreQuicksave.
 */
extern alias WindowsHost;
using System;
using System.IO;
using System.Linq;
using Controller.BackupItems;
using Controller.Optimization;
using Xunit;
using Registry = WindowsHost::Microsoft.Win32.Registry;
using RegistryValueKind = WindowsHost::Microsoft.Win32.RegistryValueKind;

[Collection("WindowsHost")]
public class ControllerOptimizationTests : IDisposable
{
    private const string FileSystemKey = @"SYSTEM\CurrentControlSet\Control\FileSystem";
    /// <summary>
    /// A random name for each test instance keeps quicksaves and backups from leaking between
    /// tests.
    /// </summary>
    private readonly string _dataDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public ControllerOptimizationTests()
    {
        WindowsHost::StandIn.WindowsHost.Reset();
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataDirectory))
        {
            Directory.Delete(_dataDirectory, true);
        }
    }

    // What "fsutil behavior set DisableDeleteNotify" does, behind the program's back.
    private static void SetDisableDeleteNotification(int value)
    {
        using (var key = Registry.LocalMachine.CreateSubKey(FileSystemKey))
        {
            key.SetValue("DisableDeleteNotification", value, RegistryValueKind.DWord);
        }
    }

    private static object DisableDeleteNotification => Registry.LocalMachine.OpenSubKey(FileSystemKey).GetValue("DisableDeleteNotification");

    [Fact]
    public void EnableAllTurnsTrimOnInTheRegistry()
    {
        // With the value set to 1, trim is off, so no optimization is counted yet.
        SetDisableDeleteNotification(1);
        var settings = new OptimizationSettings(_dataDirectory);
        Assert.Equal(0, settings.NumOptimized);

        settings.EnableAll();

        Assert.Equal(1, settings.NumOptimized);
        Assert.Equal(0, DisableDeleteNotification);
    }

    [Fact]
    public void ChangeBehindTheProgramsBackIsFoundAndRestoredFromTheQuicksave()
    {
        var settings = new OptimizationSettings(_dataDirectory);
        // With nothing saved in the new directory, no difference is expected.
        Assert.Empty(settings.GetDifference().Items);
        settings.EnableAll();
        settings.Quicksave();

        SetDisableDeleteNotification(1);
        // A second instance over the same directory compares the registry with the quicksave and
        // reports Trim as turned off.
        var difference = new OptimizationSettings(_dataDirectory).GetDifference();
        var item = Assert.Single(difference.Items);
        Assert.Equal(("Trim", false), (item.NameKey, item.NewValue));

        // An empty list of names restores nothing, so the difference remains.
        settings.Restore(Enumerable.Empty<string>());
        Assert.Single(settings.GetDifference().Items);
        settings.Restore(new[] { "Trim" });
        Assert.Equal(0, DisableDeleteNotification);
        Assert.Empty(settings.GetDifference().Items);

        SetDisableDeleteNotification(1);
        // RestoreQuicksave brings back every saved value without a list of names.
        settings.RestoreQuicksave();
        Assert.Equal(0, DisableDeleteNotification);
    }

    [Fact]
    public void BackupsAreCreatedRestoredAndDeleted()
    {
        var settings = new OptimizationSettings(_dataDirectory);
        var trim = settings.Items.Single(x => x.NameKey == "Trim");
        trim.SetEnabled(false);
        var store = new BackupStore(_dataDirectory, settings);
        store.Create();
        trim.SetEnabled(true);
        store.Create();

        // items[0] is expected to be the first backup, the one made with Trim off.
        var items = new BackupStore(_dataDirectory, settings).GetBackupItems().OrderBy(x => x.Date).ToList();
        Assert.Equal(2, items.Count);
        store.Restore(items[0]);
        Assert.False(trim.IsEnabled);
        // Restoring writes the saved state back, so the registry value becomes 1 again.
        Assert.Equal(1, DisableDeleteNotification);

        store.Delete(items[0]);
        // Only the later backup should remain after the delete.
        Assert.Equal(items[1].Date, Assert.Single(store.GetBackupItems()).Date);
    }
}
