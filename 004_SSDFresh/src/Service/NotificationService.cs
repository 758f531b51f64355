/*
 * Turns messages from the message hub into notification popups. Health and temperature messages
 * are reshaped by ShowWarning into a ShowNotification and published back onto the hub. Every
 * ShowNotification then reaches the handler below, which translates and formats it and hands a
 * popup to NotificationHost. Translation keys are built as SSDFresh.Notifications.{name}.Title and
 * .Description.
 */
using System.Windows;
using System.Windows.Threading;
using AbDefault;
using AbNotification.Notification;
using Easy.MessageHub;
using SSDFresh.Helper;
using SSDFresh.Model;
using SSDFresh.Model.Messages;
using SSDFresh.View.Controls;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.Service
{
    /// <summary>
    /// Shows the notifications the program asks for as popups of the notification host.
    /// </summary>
    public class NotificationService
    {
        private readonly IMessageHub _messageHub;
        private readonly AppSettings _appSettings;
        private readonly Dispatcher _dispatcher;

        public NotificationService(IMessageHub messageHub, AppSettings appSettings, Dispatcher dispatcher)
        {
            _messageHub = messageHub;
            _appSettings = appSettings;
            _dispatcher = dispatcher;

            _messageHub.Subscribe<ShowNotification>(ShowNotification);
            // The drive's product name and life become {0} and {1} of the translated health
            // description.
            _messageHub.Subscribe<ShowHealthStatusNotification>(msg => ShowWarning("Health", msg.Drive.ProductName, msg.Drive.Life));
            _messageHub.Subscribe<ShowTemperatureNotification>(msg =>
            {
                // A Celsius reading is shown in the unit the user chose.
                var convert = !msg.IsFahrenheit && _appSettings.ShowFahrenheit;
                // Example: a 50 °C reading with ShowFahrenheit set gives convert = true, so the
                // helper is asked to convert and the unit is °F. A reading already in Fahrenheit
                // passes convert = false and also keeps °F.
                ShowWarning("Temperature", TemperatureHelper.CelsiusOrFahrenheit(convert, msg.Temperature), msg.IsFahrenheit || convert ? "°F" : "°C");
            });
        }

        /// <summary>
        /// Publishes the warning instead of showing it directly, so it takes the same path through
        /// the hub as any other ShowNotification; name selects the translation keys.
        /// </summary>
        private void ShowWarning(string name, params object[] descriptionArguments)
        {
            _messageHub.Publish(new ShowNotification($"SSDFresh.Notifications.{name}.Title", $"SSDFresh.Notifications.{name}.Description",
                NotificationViewModel.NotificationType.OK, NotificationViewModel.NotificationIconType.Heart,
                NotificationViewModel.NotificationDescriptionTextSize.Small, Visibility.Collapsed)
            {
                DescriptionArguments = descriptionArguments
            });
        }

        private void ShowNotification(ShowNotification msg)
        {
            // Builds the popup on the dispatcher's thread, since WPF controls belong to the thread
            // that creates them.
            _dispatcher.Invoke(() =>
            {
                var description = AbstractApplication.Language.GetTranslation(msg.DescriptionKey);
                // Without DescriptionArguments the translated text is used as it is, so braces in
                // it need no escaping. With arguments, string.Format fills its {0}, {1}
                // placeholders.
                var viewModel = new NotificationViewModel(AbstractApplication.Language.GetTranslation(msg.TitleKey),
                    msg.DescriptionArguments == null ? description : string.Format(description, msg.DescriptionArguments),
                    msg.NotificationCheckBoxToggleAction);

                NotificationHost.Show(new CustomNotificationControl { DataContext = viewModel, Title = viewModel.Title }, msg.HideAfterMs);
            });
        }
    }
}
