/*
 * Code-behind for a chart pointer control whose line height and detail brush are dependency
 * properties for its XAML to bind; the constructor loads that XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SSDFresh.View.Controls;

/// <summary>
///     Interaction logic for TemperatureChartPointerControl.xaml
/// </summary>
public partial class TemperatureChartPointerControl
{
    /// <summary>
    /// Defaults to 80 when unset.
    /// </summary>
    public static readonly DependencyProperty LineHeigthProperty =
        DependencyProperty.Register("LineHeigth", typeof(int), typeof(TemperatureChartPointerControl),
            new PropertyMetadata(80));

    /// <summary>
    /// Brushes.Red is a shared frozen brush, so one default instance can serve every control.
    /// </summary>
    public static readonly DependencyProperty DetailBrushProperty =
        DependencyProperty.Register("DetailBrush", typeof(Brush), typeof(TemperatureChartPointerControl),
            new PropertyMetadata(Brushes.Red));

    public int LineHeigth
    {
        get => (int)GetValue(LineHeigthProperty);
        set => SetValue(LineHeigthProperty, value);
    }

    public Brush DetailBrush
    {
        get => (Brush)GetValue(DetailBrushProperty);
        set => SetValue(DetailBrushProperty, value);
    }

    public TemperatureChartPointerControl()
    {
        InitializeComponent();
    }
}
