/*
 * Backs the CheckDrive advertisement with two commands. Buy opens a fixed purchase web page. Close
 * shuts down the whole application.
 */
using AbCommons.Helper;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using System.Windows;
using System.Windows.Input;
using AbCommons.Commands;
using AbCommons.ViewModels;

namespace SSDFresh.ViewModel.ViewModels
{
    public class CheckDriveAdvertisementViewModel : SSDFreshBaseViewModel
    {
        public ICommand BuyCommand { get; }
        public ICommand CloseCommand { get; }

        public CheckDriveAdvertisementViewModel(IAbLog log, IMessageHub messageHub)
            : base(log, messageHub)
        {
            BuyCommand = new RelayCommand(Buy);
            CloseCommand = new RelayCommand(Close);
        }

        private void Buy(object obj)
        {
            // Opens the address through the helper, normally in the default browser.
            InternetHelper.OpenUrl("https://go.vendor.example/checkdrive-in-app-ssd");
        }

        private void Close(object obj)
        {
            _log?.Info("[CMD] Closing application from CheckDrive advertisement.");
            // Ends the application itself, not just the advertisement window.
            Application.Current.Shutdown();
        }
    }
}
