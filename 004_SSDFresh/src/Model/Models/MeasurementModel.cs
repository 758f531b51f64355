using AbCommons.ViewModels;

namespace SSDFresh.Model.Models
{
    /// <summary>
    /// What the live analysis shows: the processes with the most I/O.
    /// </summary>
    public class MeasurementModel : BaseViewModel
    {
        private Top10ProcessModelsList _top10ProcessModelsList = new Top10ProcessModelsList();

        public Top10ProcessModelsList Top10ProcessModelsList
        {
            get { return _top10ProcessModelsList; }
            set { SetProperty(ref _top10ProcessModelsList, value); }
        }
    }
}
