/*
 * A view model for the SSD information widget that adds nothing; the drive data, log, hub and
 * settings all come from SSDFreshDriveItemBaseViewModel.
 */
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using SSDFresh.Model;
using SSDFresh.Service;

namespace SSDFresh.ViewModel.ViewModels
{
    public class SsdInformationWidgetViewModel : SSDFreshDriveItemBaseViewModel
    {
        public SsdInformationWidgetViewModel(IAbLog log, IMessageHub messageHub, SsdControlService ssdControlService, AppSettings appSettings)
            : base(log, messageHub, ssdControlService, appSettings)
        {
        }
    }
}
