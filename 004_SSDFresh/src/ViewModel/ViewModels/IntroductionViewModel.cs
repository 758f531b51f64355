/*
 * View model of the introduction. A SelectIntroductionView message sets SelectedControl to the
 * control it names. Finish ends the introduction: it clears and saves the first-start flag, resets
 * SelectedControl and switches the main view to OverviewView by publishing SelectView.
 */
using System.Windows.Input;
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using SSDFresh.Model;
using SSDFresh.Model.Messages;

namespace SSDFresh.ViewModel.ViewModels
{
    /// <summary>
    /// The introduction shown on the first start, or with the control SelectIntroductionView names.
    /// </summary>
    public class IntroductionViewModel : SSDFreshBaseViewModel
    {
        private readonly AppSettings _appSettings;
        private string _selectedControl;

        public string SelectedControl
        {
            get { return _selectedControl; }
            set { SetProperty(ref _selectedControl, value); }
        }

        public ICommand FinishCommand { get; }

        public IntroductionViewModel(IAbLog log, IMessageHub messageHub, AppSettings appSettings) : base(log, messageHub)
        {
            _appSettings = appSettings;
            FinishCommand = new RelayCommand(Finish);
        }

        protected override void SubscribeToMessages()
        {
            // Registers this subscription before the base class adds its own.
            _messageHub.Subscribe<SelectIntroductionView>(x => SelectedControl = x.Control);

            base.SubscribeToMessages();
        }

        private void Finish(object obj)
        {
            // Saved at once, so the cleared first-start flag outlasts a restart.
            _appSettings.IsFirstStart = false;
            _appSettings.Save();
            // Cleared so that no control stays selected when the introduction is opened again.
            SelectedControl = null;
            _messageHub.Publish(new SelectView("OverviewView"));
        }
    }
}
