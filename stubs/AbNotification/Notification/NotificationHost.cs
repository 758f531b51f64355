// Stand-in for the part of the maker's shared library AbNotification that shows notifications:
// each one in its own NotificationWindow, until it raises Close, the time runs out or Close is called.
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using AbNotification.Controls;
using AbNotification.Interface;

namespace AbNotification.Notification
{
    public static class NotificationHost
    {
        private static readonly Dictionary<ICustomNotification, NotificationWindow> _windows =
            new Dictionary<ICustomNotification, NotificationWindow>();

        /// <summary>
        /// Shows the notification; with hideAfterMs &gt; 0 it closes by itself after that many
        /// milliseconds. Call on the UI thread.
        /// </summary>
        public static void Show(ICustomNotification notification, int hideAfterMs = 0)
        {
            // A notification already shown closes first; that runs its Closed handler below.
            Close(notification);

            NotificationWindow window = new NotificationWindow { Content = notification.UserControl };
            EventHandler closeRequested = (sender, e) => Close(notification);
            DispatcherTimer timer = null;
            if (hideAfterMs > 0)
            {
                timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(hideAfterMs) };
                timer.Tick += closeRequested;
            }

            window.Closed += (sender, e) =>
            {
                timer?.Stop();
                notification.Close -= closeRequested;
                // Frees the content so the same notification can be shown again.
                window.Content = null;
                _windows.Remove(notification);
            };

            notification.Close += closeRequested;
            _windows[notification] = window;
            window.Show();
            timer?.Start();
        }

        /// <summary>
        /// Closes the notification's window, if it is shown.
        /// </summary>
        public static void Close(ICustomNotification notification)
        {
            if (_windows.TryGetValue(notification, out NotificationWindow window))
            {
                window.Close();
            }
        }
    }
}
