/*
 * Always-enabled command that shows the advertisement window of a live analysis view model,
 * reached either directly or through an overview view model's main view model.
 */
using System;
using System.Windows.Input;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.ViewModel.Commands
{
    public class ShowAdvertisementCommand : ICommand
    {
        private readonly LiveAnalysisViewModel liveAnalysisViewModel;
        private readonly OverviewViewModel overviewViewModel;

        /// <summary>
        /// Each constructor sets only one of the two fields, leaving the other null.
        /// </summary>
        public ShowAdvertisementCommand(LiveAnalysisViewModel liveAnalysisViewModel)
        {
            this.liveAnalysisViewModel = liveAnalysisViewModel;
        }

        public ShowAdvertisementCommand(OverviewViewModel overviewViewModel)
        {
            this.overviewViewModel = overviewViewModel;
        }


        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // The live analysis target wins when set. Otherwise the overview path is used, and the
            // null-conditional makes execution do nothing when neither target was given; only the
            // overview itself is null-checked, not its MainViewModel.
            if (liveAnalysisViewModel != null)
            {
                liveAnalysisViewModel.ShowAdvertisementWindow();
            }
            else
            {
                overviewViewModel?.MainViewModel.LiveAnalysisViewModel.ShowAdvertisementWindow();
            }
        }
    }
}
