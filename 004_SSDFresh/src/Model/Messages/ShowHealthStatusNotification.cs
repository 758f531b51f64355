/*
 * Message carrying one drive item view model, stored as passed to the constructor.
 */
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.Model.Messages
{
    public class ShowHealthStatusNotification
    {
        public DriveItemViewModel Drive { get; }

        public ShowHealthStatusNotification(DriveItemViewModel drive)
        {
            Drive = drive;
        }
    }
}
