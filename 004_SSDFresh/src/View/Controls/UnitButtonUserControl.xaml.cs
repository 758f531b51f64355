using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SSDFresh.View.Controls
{
    /// <summary>
    /// Логика взаимодействия для UnitButtonUserControl.xaml
    /// </summary>
    public partial class UnitButtonUserControl : UserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// Registered under the same name as UIElement.IsEnabled, but as a separate property of
		/// this class. The accessors below read and write this one, not the inherited enabled
		/// state.
		/// </summary>
		public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(UnitButtonUserControl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

		public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(UnitButtonUserControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, ReloadPropertiesCallback));

		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(UnitButtonUserControl), new PropertyMetadata(null, ReloadPropertiesCallback));

		public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(UnitButtonUserControl), new PropertyMetadata(null, ReloadPropertiesCallback));

		public static readonly DependencyProperty ManualButtonTemplateProperty = DependencyProperty.Register("ManualButtonTemplate", typeof(ControlTemplate), typeof(UnitButtonUserControl), new PropertyMetadata(null, ReloadPropertiesCallback));

		/// <summary>
		/// IsChecked я сделал так как в XAML потом подсказка не дает возможность установить верный template, 
		/// есть подобные баги в Visual Studio 2022, не всегда предлагает зависимости WPF. 
		/// При перезапуске показывает все подсказки для пропиской, но опять скрывает их
		/// </summary>
		[Browsable(true)]
        [Category("Common")]
        public bool IsChecked
		{
			get { return (bool)GetValue(IsCheckedProperty); }
			set { SetValue(IsCheckedProperty, value); }
		}

		/// <summary>
		/// IsEnabled я сделал так как в XAML потом подсказка не дает возможность установить верный template, 
		/// есть подобные баги в Visual Studio 2022, не всегда предлагает зависимости WPF. 
		/// При перезапуске показывает все подсказки для пропиской, но опять скрывает их
		/// </summary>
		[Browsable(true)]
		[Category("Common")]
		public bool IsEnabled
		{
			get { return (bool)GetValue(IsEnabledProperty); }
			set { SetValue(IsEnabledProperty, value); }
		}

		/// <summary>
		/// Команда для выполнения
		/// </summary>
		[Browsable(true)]
		[Category("Common")]
		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		/// <summary>
		/// Параметр для команды
		/// </summary>
		[Browsable(true)]
		[Category("Common")]
		public object CommandParameter
		{
			get { return GetValue(CommandParameterProperty); }
			set { SetValue(CommandParameterProperty, value); }
		}

		/// <summary>
		/// Шаблон для Toggle кнопки
		/// </summary>
		[Browsable(true)]
        [Category("ToggleButtonUserControl")]
        public ControlTemplate ManualButtonTemplate
		{
			get { return (ControlTemplate)GetValue(ManualButtonTemplateProperty); }
			set { SetValue(ManualButtonTemplateProperty, value); }
		}

		public UnitButtonUserControl()
		{
			InitializeComponent();

			// In the designer the handler is never attached, so commands do not run there.
			if (DesignerProperties.GetIsInDesignMode(this))
				return;

			Button.PreviewMouseDown += Button_PreviewMouseDown;
		}

        /// <summary>
        /// Runs on PreviewMouseDown for any mouse button, so the command executes on press, before
        /// the toggle button handles the click. The event is not marked handled, so the button
        /// still receives it.
        /// </summary>
        private void Button_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (Command != null && Command.CanExecute(CommandParameter))
				Command.Execute(CommandParameter);
		}

		/// <summary>
		/// Goes through the dependency property, so the change callback and bindings see the new
		/// value.
		/// </summary>
		public void Toggle(bool toggle) => IsChecked = toggle;

		/// <summary>
		/// A change to IsChecked, Command, CommandParameter or ManualButtonTemplate raises
		/// notifications for the last three only, never for IsChecked.
		/// </summary>
		private static void ReloadPropertiesCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //Найдем объект, свойство которого изменилось
            var control = d as UnitButtonUserControl;

			control.ReloadProperties();
        }
        private void ReloadProperties()
        {
			OnPropertyChanged("Command");
			OnPropertyChanged("CommandParameter");
			OnPropertyChanged("ManualButtonTemplate");
		}

        private void OnPropertyChanged(string propertyName)
        {
			PropertyChanged?.Invoke(this ,new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
     }
}
