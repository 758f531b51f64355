/*
 * Tests SMART table parsing, the ignore list and settings persistence, and the health, size,
 * temperature and optimization rules in the helpers. The fixtures are built directly in each test.
 * Only the settings round trip touches the file system, and it works in its own temporary
 * directory.
 */
using System.IO;
using Controller.SmartData;
using SSDFresh.Helper;
using SSDFresh.Model;
using Xunit;

public class ControllerTests
{
    /// <summary>
    /// Writes one 12-byte slot after a 2-byte header. The id goes at byte 0, the current value at
    /// bytes 3 and 4, and the raw value little-endian in bytes 5 to 10. Slot 2, for example, starts
    /// at offset 26.
    /// </summary>
    private static void PutEntry(byte[] table, int slot, byte id, byte current, ulong raw)
    {
        var offset = 2 + slot * 12;
        table[offset] = id;
        table[offset + 3] = current;
        table[offset + 4] = current;
        for (var b = 0; b < 6; b++)
        {
            table[offset + 5 + b] = (byte) (raw >> (8 * b));
        }
    }

    [Fact]
    public void SmartTableIsParsedIntoAttributesSkippingEmptySlots()
    {
        // A table of 30 slots starts all zero. The slots left unwritten, 1 and 4 to 29, have id 0,
        // and the parser must drop them, which gives a count of 3.
        var table = new byte[2 + 30 * 12];
        PutEntry(table, 0, 9, 99, 1234);
        // The raw bytes are 2D 00 00 00 00 01, so the 48-bit value is 2^40 + 45 = 1099511627821.
        // This checks that all six raw bytes are read, not just the low ones.
        PutEntry(table, 2, 0xC2, 100, 0x0100_0000_002D);
        PutEntry(table, 3, 0xAA, 97, 5);

        var attributes = SmartAttributeParser.Parse(table);

        Assert.Equal(3, attributes.Count);
        // The hex id is expected as two uppercase digits, for example 9 gives "09", and the value
        // and raw value as decimal strings.
        Assert.Equal((9, "09", SmartAttributeType.PowerOnHoursCount, "99", "1234"), (attributes[0].Id, attributes[0].HexId, attributes[0].Type, attributes[0].Value, attributes[0].RawValue));
        Assert.Equal((194, "C2", SmartAttributeType.TemperatureCelsius, "100", "1099511627821"), (attributes[1].Id, attributes[1].HexId, attributes[1].Type, attributes[1].Value, attributes[1].RawValue));
        Assert.Equal((170, SmartAttributeType.Undefined), (attributes[2].Id, attributes[2].Type));
    }

    [Fact]
    public void IgnoreListAddsOncePerSerialNumberAndRemovesBySerialNumber()
    {
        var settings = new AppSettings();

        Assert.True(settings.SetIgnored(new IgnoredDevice { ProductName = "A", SerialNumber = "S1" }, true));
        // The same serial number with a different product name is refused, so duplicates are
        // detected by serial number alone.
        Assert.False(settings.SetIgnored(new IgnoredDevice { ProductName = "B", SerialNumber = "S1" }, true));
        Assert.Single(settings.IgnoredDevices);
        // Removal matches on serial number only; a second removal of the same serial reports
        // false.
        Assert.True(settings.SetIgnored(new IgnoredDevice { SerialNumber = "S1" }, false));
        Assert.False(settings.SetIgnored(new IgnoredDevice { SerialNumber = "S1" }, false));
        Assert.Empty(settings.IgnoredDevices);
    }

    [Fact]
    public void SettingsFileIsFirstStartWhenMissingAndRoundTrips()
    {
        // The random directory does not exist, so Load sees a missing file. Save is later called
        // without a path, so the settings must remember the path they were loaded from.
        var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "settings.xml");
        var settings = AppSettings.Load(path);
        Assert.True(settings.IsFirstStart);
        Assert.Equal(70, settings.UpperTemperatureThreshold);

        settings.IsFirstStart = false;
        settings.ShowFahrenheit = true;
        settings.DeviceLifeDictionary["PNP\\1"] = 87;
        settings.SetIgnored(new IgnoredDevice { ProductName = "A", SerialNumber = "S1" }, true);
        settings.Save();
        var loaded = AppSettings.Load(path);
        // Cleanup happens before the assertions so a failing assertion does not leave the
        // directory behind.
        Directory.Delete(Path.GetDirectoryName(path), true);

        Assert.False(loaded.IsFirstStart);
        Assert.True(loaded.ShowFahrenheit);
        Assert.Equal(87, loaded.DeviceLifeDictionary["PNP\\1"]);
        Assert.Equal("S1", Assert.Single(loaded.IgnoredDevices).SerialNumber);
    }

    [Fact]
    public void DataSizeHealthTemperatureAndOptimizationStateRules()
    {
        Assert.Equal(HealthState.Good, HealthStateHelper.GetState(70));
        Assert.Equal(HealthState.Warning, HealthStateHelper.GetState(69));
        Assert.Equal(HealthState.Warning, HealthStateHelper.GetState(30));
        Assert.Equal(HealthState.Bad, HealthStateHelper.GetState(29));
        // Comparing the states shows that Warning orders below Good in the enum.
        Assert.True(HealthStateHelper.GetState(69) < HealthStateHelper.GetState(70));

        // The expected string is built with ToString("0.#") so the decimal separator follows the
        // current culture.
        Assert.Equal(465.8.ToString("0.#") + " GB", DataSizeStringHelper.GetStringForDataSize(465.76, DataSize.GByte));
        // 1863 / 1024 ≈ 1.82, which formats as "1.8". Dividing by 1000 would give "1.9", so
        // gigabytes turn into terabytes with a divisor of 1024.
        Assert.Equal(1.8.ToString("0.#") + " TB", DataSizeStringHelper.GetStringForDataSize(1863, DataSize.GByte));

        // 45 °C × 9/5 + 32 = 113 °F.
        Assert.Equal(113, TemperatureHelper.CelsiusOrFahrenheit(true, 45));
        Assert.Equal(45, TemperatureHelper.CelsiusOrFahrenheit(false, 45));

        Assert.True(State.Ok.HasFlag(OptimizationState.GetState(1)));
        Assert.True(State.NotOk.HasFlag(OptimizationState.GetState(0)));
        Assert.False(State.Ok.HasFlag(OptimizationState.GetState(0)));
    }
}
