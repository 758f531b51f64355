/*
 * The constructor builds one Autofac container before any window exists, and OnStartup resolves
 * from it only after the language has loaded. Services and view models are single instances, so
 * every resolve gets the same object and one message hub links them. OnExit disposes the tray icon
 * and saves the settings to the file they came from.
 */
using System.IO;
using System.Windows;
using System.Windows.Threading;
using AbLanguage;
using AbLog.Commons;
using AbLog.Commons.Interfaces;
using Autofac;
using Autofac.Core;
using Easy.MessageHub;
using SSDFresh.Model;
using SSDFresh.Service;
using SSDFresh.View.Windows;
using SSDFresh.ViewModel.ViewModels;
using SSDFresh.ViewModel.ViewModels.Dialogs;

namespace SSDFresh
{
    /// <summary>
    /// The start: loads the settings, builds the container the ViewModelLocator resource in
    /// App.xaml takes, starts the language service and the tray icon, and shows the main window.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The same instance is registered in the container below, so changes made through either
        /// path are what OnExit saves.
        /// </summary>
        public static AppSettings Settings { get; private set; }

        public static IContainer Container { get; private set; }

        /// <summary>
        /// Created in OnStartup and disposed in OnExit.
        /// </summary>
        private System.Windows.Forms.NotifyIcon _trayIcon;

        public App()
        {
            // A missing file gives the defaults with IsFirstStart set; the path is kept so Save
            // writes back to it.
            Settings = AppSettings.Load(AppSettings.DefaultPath);

            var builder = new ContainerBuilder();
            builder.RegisterInstance(Settings);
            // Components that take a Dispatcher receive the application's GUI-thread dispatcher.
            builder.RegisterInstance(Dispatcher);
            // One hub for all, so any message published reaches every subscriber.
            builder.RegisterType<MessageHub>().As<IMessageHub>().SingleInstance();
            // The log lives beside the settings, in a folder that exists only once they were saved.
            var dataDirectory = Directory.CreateDirectory(Path.GetDirectoryName(AppSettings.DefaultPath)).FullName;
            builder.RegisterInstance(new FileLog(Path.Combine(dataDirectory, "SSDFresh.log"))).As<IAbLog>();
            // Not a single instance: each resolve creates a new drive item view model.
            builder.RegisterType<DriveItemViewModel>();
            builder.RegisterType<SsdControlService>().SingleInstance();
            // AutoActivate creates the instance when the container is built, so it exists even
            // though nothing else resolves it.
            builder.RegisterType<NotificationService>().SingleInstance().AutoActivate();
            builder.RegisterType<DialogService>().SingleInstance().AutoActivate();
            builder.RegisterType<IntroductionViewModel>().SingleInstance().AutoActivate();

            // The view models link to each other through these properties, which may form cycles.
            var crossLinks = new DelegatePropertySelector((property, _) =>
                property.Name is "MainViewModel" or "OverviewViewModel" or "LiveAnalysisViewModel");
            // Each listed type is a single instance; the selected properties are filled after
            // construction, and allowing circular dependencies lets two view models hold each
            // other.
            builder.RegisterTypes(typeof(MainWindowViewModel), typeof(TrayIconViewModel), typeof(LiveAnalysisViewModel),
                    typeof(OptimizationViewModel), typeof(OverviewViewModel), typeof(SettingsViewModel),
                    typeof(AHCIOptimizedDialogViewModel), typeof(CloseAppWhileWatcherActiveDialogViewModel),
                    typeof(QualityInformationWidgetViewModel), typeof(SsdInformationWidgetViewModel),
                    typeof(TemperatureWidgetViewModel), typeof(BackupViewModel), typeof(CheckDriveAdvertisementViewModel),
                    typeof(SmartDataWidgetViewModel), typeof(UITestViewModel), typeof(WmiServiceNotRunningDialogViewModel))
                .SingleInstance()
                .PropertiesAutowired(crossLinks, true);
            Container = builder.Build();
        }

        /// <summary>
        /// Application does not await this; the lines after the await run once the language has
        /// loaded.
        /// </summary>
        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The language is loaded before any window or view model asks for its texts.
            await LanguageHelper.Instance.Init((string)null);

            // Resolved once and captured by the tray handlers below.
            var trayIconViewModel = Container.Resolve<TrayIconViewModel>();
            _trayIcon = new System.Windows.Forms.NotifyIcon
            {
                Icon = System.Drawing.SystemIcons.Application,
                Text = "SSDFresh",
                Visible = true,
                ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip()
            };
            _trayIcon.DoubleClick += (sender, args) => trayIconViewModel.ShowApplicationCommand.Execute(null);
            // The menu items start without text; SetTrayTexts fills them now and again on every
            // language change.
            var openItem = _trayIcon.ContextMenuStrip.Items.Add(string.Empty, null, (sender, args) => trayIconViewModel.ShowApplicationCommand.Execute(null));
            var exitItem = _trayIcon.ContextMenuStrip.Items.Add(string.Empty, null, (sender, args) => trayIconViewModel.ExitCommand.Execute(null));
            void SetTrayTexts()
            {
                openItem.Text = LanguageHelper.Instance.GetTranslation("SSDFresh.Tray.Open");
                exitItem.Text = LanguageHelper.Instance.GetTranslation("SSDFresh.Tray.Exit");
            }
            SetTrayTexts();
            LanguageHelper.Instance.LanguageChanged += _ => SetTrayTexts();

            // Shown only after the language has loaded, so its bindings find translated texts.
            MainWindow = new MainWindow();
            MainWindow.Show();
            // Runs after the window is shown.
            Container.Resolve<MainWindowViewModel>().CheckForSsdDrives();
            // Runs the automatic settings check, which the optimisation view model owns.
            Container.Resolve<OptimizationViewModel>();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Disposing removes the icon from the tray.
            _trayIcon.Dispose();
            Settings.Save();
            base.OnExit(e);
        }

        public void ShowInternalTipScreen()
        {
            // Blocks until the tip dialog is closed.
            new TipDialog { DataContext = new TipViewModel() }.ShowDialog();
        }
    }
}
