/*
 * Code-behind for a notification control that only loads its XAML markup.
 */
namespace SSDFresh.View.Controls;

public partial class OptimizationSettingsNotificationControl
{
    public OptimizationSettingsNotificationControl()
    {
        InitializeComponent();
    }
}
