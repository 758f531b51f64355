using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Controller.BackupItems
{
    /// <summary>
    /// The values of every optimisation setting at one moment, keyed by NameKey.
    /// </summary>
    [DataContract]
    public class BackupItem : IBackupItem
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public Dictionary<string, bool> Values { get; set; }
    }
}
