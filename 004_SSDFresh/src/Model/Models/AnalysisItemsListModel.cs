using System;
using System.Collections.ObjectModel;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.Model.Models
{
    /// <summary>
    /// ObservableCollection that describes an ItemsList of AbAnalysisItems.
    /// </summary>
    [Serializable()]
    public class AnalysisItemsListModel : ObservableCollection<AnalysisItemViewModel>
    {
        /// <summary>
        /// Parameterless constructor so the collection can be created empty, for example by a
        /// serializer.
        /// </summary>
        public AnalysisItemsListModel() : base() { }
    }
}
