using System;
using System.Windows;
using System.Windows.Controls;
using AbNotification.Interface;

namespace SSDFresh.View.Controls;

/// <summary>
/// Base for pop-up notice content; UserControl hands the host this same instance.
/// </summary>
public class BaseNotification : UserControl, ICustomNotification
{
    /// <summary>
    /// Both action buttons show by default; a notice hides them by setting these to false.
    /// </summary>
    public static readonly DependencyProperty ShowConfigureButtonProperty = DependencyProperty.Register(
        "ShowConfigureButton", typeof(bool), typeof(BaseNotification), new PropertyMetadata(true));

    public static readonly DependencyProperty ShowMoreInfoButtonProperty = DependencyProperty.Register(
        "ShowMoreInfoButton", typeof(bool), typeof(BaseNotification), new PropertyMetadata(true));

    public UserControl UserControl => this;
    
    /// <summary>
    /// Declared for the notification host to subscribe to; raised by CloseButton_Click.
    /// </summary>
    public event EventHandler? Close;

    /// <summary>
    /// Click handler for a close button in a notice's markup: asks the host to close the notice.
    /// </summary>
    protected void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        Close?.Invoke(this, EventArgs.Empty);
    }

    public bool ShowConfigureButton
    {
        get => (bool) GetValue(ShowConfigureButtonProperty);
        set => SetValue(ShowConfigureButtonProperty, value);
    }
    
    public bool ShowMoreInfoButton
    {
        get => (bool) GetValue(ShowMoreInfoButtonProperty);
        set => SetValue(ShowMoreInfoButtonProperty, value);
    }
    
    /// <summary>
    /// Empty by default, so an unset title binds as blank text rather than null.
    /// </summary>
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
        "Title", typeof(string), typeof(BaseNotification), new PropertyMetadata(string.Empty));

    public string Title
    {
        get => (string) GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }
}
