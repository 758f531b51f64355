using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SSDFresh.Model.Models;

namespace Controller.Optimization
{
    /// <summary>
    /// The optimisation settings the program has, and the quicksave: a snapshot of their values,
    /// kept in quicksave.xml in the data directory, against which changes made behind the
    /// program's back are found and undone.
    /// </summary>
    public class OptimizationSettings
    {
        private readonly string _quicksavePath;

        public IReadOnlyList<OptimizationSetting> Items { get; }

        /// <summary>The number of items enabled now.</summary>
        public int NumOptimized => Items.Count(x => x.IsEnabled);

        public OptimizationSettings(string dataDirectory)
        {
            _quicksavePath = Path.Combine(dataDirectory, "quicksave.xml");
            Items = CreateItems();
        }

        internal static IReadOnlyList<OptimizationSetting> CreateItems()
        {
            return new List<OptimizationSetting> { new TrimSetting() };
        }

        public void EnableAll()
        {
            foreach (var item in Items)
            {
                item.SetEnabled(true);
            }
        }

        public void Quicksave()
        {
            XmlFile.Save(_quicksavePath, GetValues());
        }

        public void RestoreQuicksave()
        {
            Restore(Items.Select(x => x.NameKey));
        }

        /// <summary>
        /// Writes the quicksaved values back for the named items; items without a saved value stay.
        /// </summary>
        public void Restore(IEnumerable<string> nameKeys)
        {
            Apply(LoadQuicksave(), nameKeys);
        }

        /// <summary>
        /// The items whose current value differs from the quicksave, dated now; without a quicksave
        /// nothing differs.
        /// </summary>
        public OptimizationDifference GetDifference()
        {
            var saved = LoadQuicksave();
            return new OptimizationDifference
            {
                Date = DateTime.Now,
                Items = Items
                    .Where(x => saved.TryGetValue(x.NameKey, out var value) && value != x.IsEnabled)
                    .Select(x => new OptimizationDifferenceItem { NameKey = x.NameKey, NewValue = x.IsEnabled })
                    .ToList()
            };
        }

        internal Dictionary<string, bool> GetValues()
        {
            return Items.ToDictionary(x => x.NameKey, x => x.IsEnabled);
        }

        internal void Apply(Dictionary<string, bool> values, IEnumerable<string> nameKeys)
        {
            var keys = new HashSet<string>(nameKeys);
            foreach (var item in Items.Where(x => keys.Contains(x.NameKey)))
            {
                if (values.TryGetValue(item.NameKey, out var value))
                {
                    item.SetEnabled(value);
                }
            }
        }

        private Dictionary<string, bool> LoadQuicksave()
        {
            return XmlFile.Load<Dictionary<string, bool>>(_quicksavePath) ?? new Dictionary<string, bool>();
        }
    }
}
