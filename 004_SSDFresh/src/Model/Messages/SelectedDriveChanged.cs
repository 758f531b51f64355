/*
 * Message carrying one drive item view model, stored exactly as passed to the constructor.
 */
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.Model.Messages
{
    public class SelectedDriveChanged
    {
        public DriveItemViewModel NewSelectedDrive { get; }

        public SelectedDriveChanged(DriveItemViewModel newSelectedDrive)
        {
            NewSelectedDrive = newSelectedDrive;
        }
    }
}
