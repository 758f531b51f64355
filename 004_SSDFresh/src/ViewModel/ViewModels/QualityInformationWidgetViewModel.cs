/*
 * A view model for the quality-information widget with nothing of its own: drives, log, message
 * hub and settings all come from SSDFreshDriveItemBaseViewModel.
 */
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using SSDFresh.Model;
using SSDFresh.Service;

namespace SSDFresh.ViewModel.ViewModels
{
    public class QualityInformationWidgetViewModel : SSDFreshDriveItemBaseViewModel
    {
        public QualityInformationWidgetViewModel(IAbLog log, IMessageHub messageHub, SsdControlService ssdControlService, AppSettings appSettings)
            : base(log, messageHub, ssdControlService, appSettings)
        {
        }
    }
}
