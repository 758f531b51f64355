/*
 * Code-behind for a notification view derived from BaseNotification; the constructor only loads
 * the matching XAML through InitializeComponent.
 */
using System.Windows.Media.Animation;
using AbNotification.Controls;
using AbNotification.Notification;

namespace SSDFresh.View.Controls;

/// <summary>
///     Interaction logic for CustomNotificationControl.xaml
/// </summary>
public partial class CustomNotificationControl : BaseNotification
{
    public CustomNotificationControl()
    {
        InitializeComponent();
    }
}
