using System;
using AbCommons.ViewModels;
using SSDFresh.Model.Models;

namespace SSDFresh.ViewModel.ViewModels
{
    /// <summary>
    /// The result of one finished live measurement.
    /// </summary>
    public class AnalysisItemViewModel : BaseViewModel
    {
        public Top10ProcessModelsList Top10ProcessModelsList { get; set; }

        public TimeSpan ElapsedTime { get; set; }
    }
}
