/*
 * Serves view models to XAML bindings through one read-only property per view model. Each getter
 * goes through GetCorrectViewModel. At runtime this resolves the type from an Autofac container,
 * which must be assigned to ViewModelContainer. In the designer it builds a plain instance
 * instead. ISupportInitialize lets a XAML-declared locator check in EndInit that the container was
 * set once its properties are applied.
 */
using Autofac;
using IContainer = Autofac.IContainer;
using SSDFresh.ViewModel.ViewModels;
using SSDFresh.ViewModel.ViewModels.Dialogs;
using System;
using System.ComponentModel;
using System.Windows;

namespace SSDFresh.ViewModel
{
    /// <summary>
	/// This class is a central provider for view models.
	/// </summary>
    public class ViewModelLocator : DependencyObject, ISupportInitialize
    {
        /// <summary>
        /// Registered as a dependency property so the container can be assigned or bound from XAML
        /// resources.
        /// </summary>
        public static readonly DependencyProperty ViewModelContainerProperty =
            DependencyProperty.Register("ViewModelContainer", typeof(IContainer), typeof(ViewModelLocator));

        public IContainer ViewModelContainer
        {
            get
            {
                return (IContainer)GetValue(ViewModelContainerProperty);
            }
            set
            {
                SetValue(ViewModelContainerProperty, value);
            }
        }

        /// <summary>
        /// Each get performs a new resolve. Whether the same instance comes back depends on how the
        /// container registered the type.
        /// </summary>
        public MainWindowViewModel MainWindowViewModel
        {
            get
            {
                return GetCorrectViewModel<MainWindowViewModel, MainWindowViewModel>();
            }
        }

        public TrayIconViewModel TrayIconViewModel
        {
            get
            {
                return GetCorrectViewModel<TrayIconViewModel, TrayIconViewModel>();
            }
        }

        public LiveAnalysisViewModel LiveAnalysisWidgetViewModel
        {
            get
            {
                return GetCorrectViewModel<LiveAnalysisViewModel, LiveAnalysisViewModel>();
            }
        }

        public OptimizationViewModel OptimizationViewModel
        {
            get
            {
                return GetCorrectViewModel<OptimizationViewModel, OptimizationViewModel>();
            }
        }

        public OverviewViewModel OverviewViewModel
        {
            get
            {
                return GetCorrectViewModel<OverviewViewModel, OverviewViewModel>();
            }
        }

        public SettingsViewModel SettingsViewModel
        {
            get
            {
                return GetCorrectViewModel<SettingsViewModel, SettingsViewModel>();
            }
        }

        public AHCIOptimizedDialogViewModel AHCIOptimizedDialogViewModel
        {
            get
            {
                return GetCorrectViewModel<AHCIOptimizedDialogViewModel, AHCIOptimizedDialogViewModel>();
            }
        }

        public CloseAppWhileWatcherActiveDialogViewModel CloseAppWhileWatcherActiveDialogViewModel
        {
            get
            {
                return GetCorrectViewModel<CloseAppWhileWatcherActiveDialogViewModel, CloseAppWhileWatcherActiveDialogViewModel>();
            }
        }

        public QualityInformationWidgetViewModel QualityInformationViewModel
        {
            get
            {
                return GetCorrectViewModel<QualityInformationWidgetViewModel, QualityInformationWidgetViewModel>();
            }
        }

        public SsdInformationWidgetViewModel SsdInformationWidgetViewModel
        {
            get
            {
                return GetCorrectViewModel<SsdInformationWidgetViewModel, SsdInformationWidgetViewModel>();
            }
        }

        public TemperatureWidgetViewModel TemperatureWidgetViewModel
        {
            get
            {
                return GetCorrectViewModel<TemperatureWidgetViewModel, TemperatureWidgetViewModel>();
            }
        }

        public BackupViewModel BackupViewModel
        {
            get
            {
                return GetCorrectViewModel<BackupViewModel, BackupViewModel>();
            }
        }

        public IntroductionViewModel IntroductionViewModel
        {
            get
            {
                return GetCorrectViewModel<IntroductionViewModel, IntroductionViewModel>();
            }
        }

        public CheckDriveAdvertisementViewModel CheckDriveAdvertisementViewModel
        {
            get
            {
                return GetCorrectViewModel<CheckDriveAdvertisementViewModel, CheckDriveAdvertisementViewModel>();
            }
        }

        public SmartDataWidgetViewModel SmartDataWidgetViewModel
        {
            get
            {
                return GetCorrectViewModel<SmartDataWidgetViewModel, SmartDataWidgetViewModel>();
            }
        }

        public UITestViewModel UITestViewModel
        {
            get
            {
                return GetCorrectViewModel<UITestViewModel, UITestViewModel>();
            }
        }

        public WmiServiceNotRunningDialogViewModel WmiServiceNotRunningDialogViewModel
        {
            get
            {
                return GetCorrectViewModel<WmiServiceNotRunningDialogViewModel, WmiServiceNotRunningDialogViewModel>();
            }
        }

        // For DI
        public T GetCorrectViewModel<T, U>() where T : class where U : T
        {
            // T is the type requested from the container, and U is the concrete type built in
            // design mode, which needs a public parameterless constructor. At runtime a null
            // container fails at this point.
            return IsInDesignMode() ? Activator.CreateInstance<U>() : ViewModelContainer.Resolve<T>();
        }

        /// <summary>
        /// Nothing to prepare before XAML applies property values; only EndInit checks the result.
        /// </summary>
        public void BeginInit()
        {

        }

        public void EndInit()
        {
            // Runs after XAML has applied the locator's properties, so a missing container is
            // reported when the resource loads rather than at the first property read.
            if (ViewModelContainer == null)
            {
                throw new ArgumentException("Please set the ViewModelContainer dependency in ViewModelContainer");
            }
        }

        /// <summary>
        /// A throwaway object used only to query the design-mode attached property, since the
        /// locator itself is not part of the visual tree.
        /// </summary>
        private readonly DependencyObject _dummy = new DependencyObject();
        private bool IsInDesignMode()
        {
            return DesignerProperties.GetIsInDesignMode(_dummy);
        }
    }
}
