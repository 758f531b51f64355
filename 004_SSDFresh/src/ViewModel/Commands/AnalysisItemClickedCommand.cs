/*
 * Loads a clicked analysis item's saved top-10 process list and elapsed time into the live
 * analysis view model, then has that view model refill its points. The command reports itself
 * disabled while the measurement loop is active.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.ViewModel.Commands
{
    [Serializable]
    public class AnalysisItemClickedCommand : ICommand
    {
        private LiveAnalysisViewModel liveAnalysisViewModel;

        public AnalysisItemClickedCommand(LiveAnalysisViewModel liveAnalysisViewModel)
        {
            this.liveAnalysisViewModel = liveAnalysisViewModel;
        }
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            if (liveAnalysisViewModel.IsLoopActive)
            {
                return false;
            }
            return true;
        }

        public void Execute(object parameter)
        {
            // The parameter must be an AnalysisItemViewModel: any other type throws on this cast,
            // and null throws on the first member access.
            var analysisItem = (AnalysisItemViewModel) parameter;

            liveAnalysisViewModel.MeasurementModel.Top10ProcessModelsList = analysisItem.Top10ProcessModelsList;
            liveAnalysisViewModel.ElapsedTimeCounter = analysisItem.ElapsedTime;

            liveAnalysisViewModel.FillPointsWithRandomData();
        }
    }
}
