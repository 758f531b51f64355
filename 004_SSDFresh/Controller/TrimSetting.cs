/*
 * Gives OptimizationSettings its one item: the getter reads TRIM's state straight from the machine
 * registry on every call, with nothing cached, and SetEnabled writes it back.
 */
using System;
using Microsoft.Win32;

namespace Controller.Optimization
{
    /// <summary>
    /// TRIM is on when the DWORD DisableDeleteNotification under
    /// HKLM\SYSTEM\CurrentControlSet\Control\FileSystem is 0 or missing (what
    /// "fsutil behavior set DisableDeleteNotify" writes).
    /// </summary>
    public class TrimSetting : OptimizationSetting
    {
        private const string _keyPath = @"SYSTEM\CurrentControlSet\Control\FileSystem";
        private const string _valueName = "DisableDeleteNotification";

        public override string NameKey => "Trim";

        public override bool IsEnabled
        {
            get
            {
                using (var key = Registry.LocalMachine.OpenSubKey(_keyPath))
                {
                    // A missing key gives null and a missing value gives 0, so both read as
                    // enabled; a stored 1 reads as disabled.
                    return Convert.ToInt32(key?.GetValue(_valueName, 0) ?? 0) == 0;
                }
            }
        }

        public override void SetEnabled(bool enabled)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(_keyPath))
            {
                // CreateSubKey opens the key, or creates it if absent, for writing; enabled writes
                // 0, disabled writes 1.
                key.SetValue(_valueName, enabled ? 0 : 1, RegistryValueKind.DWord);
            }
        }
    }
}
