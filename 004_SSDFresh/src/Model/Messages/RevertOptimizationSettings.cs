/*
 * Message carrying the optimisation item view models it names; the sequence is stored as given,
 * not copied.
 */
using System.Collections.Generic;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.Model.Messages
{
    public class RevertOptimizationSettings
    {
        public IEnumerable<OptimizationItemViewModel> Items { get; }

        public RevertOptimizationSettings(IEnumerable<OptimizationItemViewModel> items)
        {
            Items = items;
        }
    }
}
