using SSDFresh.Model.Models;
using SSDFresh.ViewModel.ViewModels;
using System;
using System.Windows.Input;

namespace SSDFresh.ViewModel.Commands
{
    /// <summary>
    /// Marks one drive from OverviewViewModel.DrivesItemViewModels as selected and clears the flag on every
    /// other drive.
    /// </summary>
    public class DriveButtonClickedCommand : ICommand
    {
        private OverviewViewModel overviewViewModel { get; set; }

        public DriveButtonClickedCommand(OverviewViewModel overviewViewModel)
        {
            this.overviewViewModel = overviewViewModel;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // The parameter must be a DriveItemViewModel; anything else throws InvalidCastException,
            // and null matches no list item.
            DriveItemViewModel drive = (DriveItemViewModel)parameter;
            foreach (DriveItemViewModel item in overviewViewModel.DrivesItemViewModels)
            {
                // Reference comparison, so a drive is selected only when the parameter is the same
                // instance held in DrivesItemViewModels.
                if (item == drive)
                {
                    drive.IsSelected = true;
                    overviewViewModel.SelectedDriveItemViewModel = drive;
                }
                else
                {
                    item.IsSelected = false;
                }
            }
        }

        public event EventHandler CanExecuteChanged
        {
            // Hooked to CommandManager.RequerySuggested, so WPF re-queries CanExecute whenever
            // input state changes.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
