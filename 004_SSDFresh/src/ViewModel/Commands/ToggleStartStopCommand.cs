/*
 * Single always-enabled command that flips the live analysis measurement: it stops the measurement
 * while the view model reports its loop as active and starts it otherwise.
 */
using System;
using System.Windows.Input;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.ViewModel.Commands
{
    public class ToggleStartStopCommand : ICommand
    {
        public LiveAnalysisViewModel LiveAnalysisViewModel { get; set; }

        public ToggleStartStopCommand(LiveAnalysisViewModel liveAnalysisViewModel)
        {
            LiveAnalysisViewModel = liveAnalysisViewModel;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // IsLoopActive is read at execution time, so the same command instance serves as both
            // the start and the stop action.
            if (LiveAnalysisViewModel.IsLoopActive)
            {
                LiveAnalysisViewModel.StopMeasurement();
            }
            else
            {
                LiveAnalysisViewModel.StartMeasurement();
            }
        }
    }
}
