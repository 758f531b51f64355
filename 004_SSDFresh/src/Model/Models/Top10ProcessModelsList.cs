/*
 * Serializable observable list of ProcessModel items that adds nothing to ObservableCollection, so
 * bound views see each add and remove.
 */
using System;
using System.Collections.ObjectModel;

namespace SSDFresh.Model.Models
{
    /// <summary>
    /// ObservableCollection of ProcessModels
    /// </summary>
    [Serializable()]
    public class Top10ProcessModelsList : ObservableCollection<ProcessModel>
    {
        public Top10ProcessModelsList() : base() { }

    }
}
