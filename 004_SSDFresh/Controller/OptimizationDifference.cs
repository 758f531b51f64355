using System;
using System.Collections.Generic;

namespace SSDFresh.Model.Models
{
    /// <summary>
    /// The optimisation settings found changed since the quicksave, and when that was found.
    /// </summary>
    public class OptimizationDifference
    {
        public DateTime Date { get; set; }

        public List<OptimizationDifferenceItem> Items { get; set; }
    }
}
