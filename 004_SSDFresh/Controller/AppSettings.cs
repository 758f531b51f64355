using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Controller;

namespace SSDFresh.Model
{
    /// <summary>
    /// The program's settings, kept as an XML file (DefaultPath unless another path is loaded).
    /// </summary>
    [DataContract]
    public class AppSettings
    {
        private string _path;

        public static string DefaultPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SSDFresh", "settings.xml");

        [DataMember]
        public List<IgnoredDevice> IgnoredDevices { get; set; } = new List<IgnoredDevice>();

        [DataMember]
        public bool IsFirstStart { get; set; }

        [DataMember]
        public bool ShowFahrenheit { get; set; }

        /// <summary>The last known life of each drive, keyed by PnpDeviceId.</summary>
        [DataMember]
        public Dictionary<string, int> DeviceLifeDictionary { get; set; } = new Dictionary<string, int>();

        /// <summary>Readings at or above this many °C raise a temperature notification.</summary>
        [DataMember]
        public int UpperTemperatureThreshold { get; set; } = 70;

        [DataMember]
        public bool CloseToTray { get; set; } = true;

        [DataMember]
        public bool NotifyOnCloseToTray { get; set; } = true;

        [DataMember]
        public bool IsAutomaticSettingsCheckEnabled { get; set; } = true;

        [DataMember]
        public bool NotifyOnCloseWhileWatcherActive { get; set; } = true;

        /// <summary>
        /// Loads the settings at path; a missing file gives the defaults with IsFirstStart set.
        /// Save writes back to the same path.
        /// </summary>
        public static AppSettings Load(string path)
        {
            var settings = XmlFile.Load<AppSettings>(path) ?? new AppSettings { IsFirstStart = true };
            settings._path = path;
            return settings;
        }

        public void Save()
        {
            XmlFile.Save(_path, this);
        }

        /// <summary>
        /// Ignoring adds the device unless an entry has its SerialNumber; not ignoring removes every
        /// entry with that SerialNumber. Returns whether the list changed.
        /// </summary>
        public bool SetIgnored(IgnoredDevice device, bool ignore)
        {
            if (!ignore)
            {
                return IgnoredDevices.RemoveAll(x => x.SerialNumber == device.SerialNumber) > 0;
            }

            if (IgnoredDevices.Any(x => x.SerialNumber == device.SerialNumber))
            {
                return false;
            }

            IgnoredDevices.Add(device);
            return true;
        }
    }
}
