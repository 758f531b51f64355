// Stand-in for the notification window of the maker's shared library AbNotification: a small
// borderless topmost window that sits at the bottom right of the work area.
using System;
using System.Windows;

namespace AbNotification.Controls
{
    public class NotificationWindow : Window
    {
        public NotificationWindow()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            ShowActivated = false;
            Topmost = true;
            SizeChanged += (sender, e) => MoveToBottomRight();
        }

        private void MoveToBottomRight()
        {
            Rect workArea = SystemParameters.WorkArea;
            Left = workArea.Right - ActualWidth;
            Top = workArea.Bottom - ActualHeight;
        }
    }
}
