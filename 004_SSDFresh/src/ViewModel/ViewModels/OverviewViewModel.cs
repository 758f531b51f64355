/*
 * Backs the overview page. It opens and closes the S.M.A.R.T. widget, asks for the optimisation
 * tab by message, and mirrors SsdControlService.NumOptimized in NumberOfOptimizedItems. The count
 * is read in the constructor and again on every SettingChanged message, so it stays current only
 * for changes announced on the hub. Drive handling comes from SSDFreshDriveItemBaseViewModel.
 */
using System.Windows.Input;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using SSDFresh.Model;
using SSDFresh.Model.Messages;
using SSDFresh.Service;
using SSDFresh.ViewModel.Commands;

namespace SSDFresh.ViewModel.ViewModels
{
    /// <summary>
    /// The overview: the drives, the S.M.A.R.T. widget and how many optimisation items are enabled.
    /// </summary>
    public class OverviewViewModel : SSDFreshDriveItemBaseViewModel
    {
        private bool _isSmartViewVisible;
        private int _numberOfOptimizedItems;

        public MainWindowViewModel MainViewModel { get; set; }

        public bool IsSmartViewVisible
        {
            get { return _isSmartViewVisible; }
            set { SetProperty(ref _isSmartViewVisible, value); }
        }

        /// <summary>
        /// The number of enabled optimisation items, which IntToColorConverter colours.
        /// </summary>
        public int NumberOfOptimizedItems
        {
            get { return _numberOfOptimizedItems; }
            set { SetProperty(ref _numberOfOptimizedItems, value); }
        }

        public ICommand OpenSmartViewCommand { get; }
        public ICommand CloseSmartViewCommand { get; }
        public ICommand DriveButtonClickedCommand { get; }
        public ICommand OptimizeFullyAutomaticallyCommand { get; }
        public ICommand OptimizeManuallyCommand { get; }
        public ICommand ShowAdvertisementCommand { get; }

        /// <summary>
        /// The commands all receive this view model. The count is read once here so the page shows
        /// it before any SettingChanged arrives.
        /// </summary>
        public OverviewViewModel(IAbLog log, IMessageHub messageHub, SsdControlService ssdControlService, AppSettings appSettings)
            : base(log, messageHub, ssdControlService, appSettings)
        {
            OpenSmartViewCommand = new OpenSmartViewCommand(this);
            CloseSmartViewCommand = new CloseSmartViewCommand(this);
            DriveButtonClickedCommand = new DriveButtonClickedCommand(this);
            OptimizeFullyAutomaticallyCommand = new OptimizeFullyAutomaticallyCommand(this);
            OptimizeManuallyCommand = new OptimizeManuallyCommand(this);
            ShowAdvertisementCommand = new ShowAdvertisementCommand(this);

            CalculateOptimizationState();
        }

        protected override void SubscribeToMessages()
        {
            // Lets other parts of the program close the widget without a reference to this view
            // model.
            _messageHub.Subscribe<HideSmartWidgetMessage>(_ => CloseSmartView());
            // Every change of the optimisation settings the program makes is announced with it.
            _messageHub.Subscribe<SettingChanged>(_ => CalculateOptimizationState());

            base.SubscribeToMessages();
        }

        public void OpenSmartView()
        {
            IsSmartViewVisible = true;
        }

        public void CloseSmartView()
        {
            IsSmartViewVisible = false;
        }

        /// <summary>
        /// Only publishes SelectView; the tab switch happens wherever that message is handled.
        /// </summary>
        public void ChangeTabToOptimization()
        {
            _messageHub.Publish(new SelectView("OptimizationView"));
        }

        /// <summary>
        /// Reads how many items are optimised; IntToColorConverter derives the state from that count.
        /// </summary>
        public void CalculateOptimizationState()
        {
            NumberOfOptimizedItems = _ssdControlService.NumOptimized;
        }
    }
}
