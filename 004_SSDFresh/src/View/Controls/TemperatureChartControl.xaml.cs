/*
 * Draws a temperature gauge: horizontal grid lines with temperature labels on a separate axis
 * canvas, a rising diagonal area split into three shaded bands at the lower and upper thresholds,
 * and a pointer label placed where Position falls on that diagonal. Every dependency property is
 * registered with AffectsRender, so a change leads WPF to call OnRender. OnRender sizes
 * ChartCanvas from the control's size minus padding and axis width. DrawDiagramm then clears both
 * canvases and rebuilds all shapes in the order axis, background, pointer. Temperatures map
 * linearly onto both canvas axes over the range Minimum to Maximum.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using SSDFresh.Helper;

namespace SSDFresh.View.Controls;

public partial class TemperatureChartControl : INotifyPropertyChanged
{
    /// <summary>
    /// Drawing area size, set in OnRender before any drawing; the coordinate converters divide by
    /// these values and by the Maximum minus Minimum range.
    /// </summary>
    private double _canvasWidth;
    private double _canvasHeight;
    /// <summary>
    /// _lineHeight and _positionXY are overwritten by SetPosition on every draw, so their initial
    /// values only hold until the first render; _axisWidth is subtracted from the usable width in
    /// OnRender.
    /// </summary>
    private int _lineHeight = 83;
    private int _axisWidth = 40;
    private Point _positionXY = new(50, 50);

    public int Maximum
    {
        get => (int) GetValue(MaximumProperty);
        set => SetValue(MaximumProperty, value);
    }

    public int Minimum
    {
        get => (int) GetValue(MinimumProperty);
        set => SetValue(MinimumProperty, value);
    }

    public int LowerThreshold
    {
        get => (int) GetValue(LowerThresholdProperty);
        set => SetValue(LowerThresholdProperty, value);
    }

    public int UpperThreshold
    {
        get => (int) GetValue(UpperThresholdProperty);
        set => SetValue(UpperThresholdProperty, value);
    }

    /// <summary>
    /// Values of zero or below, or above half of Maximum, are ignored and the current step is kept;
    /// with Maximum 100 the largest accepted step is 50. The check reads Maximum at the time of the
    /// call.
    /// </summary>
    public int AxisSteps
    {
        get => (int) GetValue(AxisStepsProperty);
        set
        {
            if (value <= 0 || value > Maximum / 2)
            {
                return;
            }

            SetValue(AxisStepsProperty, value);
        }
    }

    
    /// <summary>
    /// The range is inclusive: with the defaults, both 0 and 100 are accepted.
    /// </summary>
    public int Position
    {
        get => (int) GetValue(PositionProperty);
        set
        {
            if (value < Minimum || value > Maximum)
            {
                return;
            }

            SetValue(PositionProperty, value);
        }
    }

    public string PointerText2
    {
        get => (string) GetValue(PointerText2Property);
        set => SetValue(PointerText2Property, value);
    }
    
    public bool IsFahrenheit
    {
        get => (bool) GetValue(IsFahrenheitProperty);
        set => SetValue(IsFahrenheitProperty, value);
    }

    /// <summary>
    /// PositionXY, LineHeight and AxisWidth are plain fields that report changes through
    /// PropertyChanged via SetProperty rather than being dependency properties, so setting them
    /// does not by itself schedule a re-render.
    /// </summary>
    public Point PositionXY
    {
        get => _positionXY;
        set => SetProperty(ref _positionXY, value);
    }

    public int LineHeight
    {
        get => _lineHeight;
        set => SetProperty(ref _lineHeight, value);
    }

    public int AxisWidth
    {
        get => _axisWidth;
        set => SetProperty(ref _axisWidth, value);
    }

    /// <summary>
    /// Defaults are a range of 0 to 100, Position 50, step 10 and thresholds 50 and 60.
    /// </summary>
    public static readonly DependencyProperty MaximumProperty
        = DependencyProperty.Register(
            "Maximum", typeof(int), typeof(TemperatureChartControl),
            new FrameworkPropertyMetadata(100, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty MinimumProperty
        = DependencyProperty.Register(
            "Minimum", typeof(int), typeof(TemperatureChartControl),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty PositionProperty
        = DependencyProperty.Register(
            "Position", typeof(int), typeof(TemperatureChartControl),
            new FrameworkPropertyMetadata(50, FrameworkPropertyMetadataOptions.AffectsRender, null,
                // A binding bypasses the setter, so its range check is repeated here: an
                // out-of-range value keeps the last valid position.
                (d, value) => (int)value < ((TemperatureChartControl)d).Minimum || (int)value > ((TemperatureChartControl)d).Maximum
                    ? d.GetValue(PositionProperty) : value));

    public static readonly DependencyProperty AxisStepsProperty
        = DependencyProperty.Register(
            "AxisSteps", typeof(int), typeof(TemperatureChartControl),
            new FrameworkPropertyMetadata(10, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty PointerText2Property
        = DependencyProperty.Register(
            "PointerText2", typeof(string), typeof(TemperatureChartControl),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender));
    
    public static readonly DependencyProperty IsFahrenheitProperty
        = DependencyProperty.Register(
            "IsFahrenheit", typeof(bool), typeof(TemperatureChartControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

    /// <summary>
    /// Besides AffectsRender, the thresholds also run Redraw, which calls DrawBackground at once;
    /// the scheduled OnRender later clears the canvases and rebuilds everything.
    /// </summary>
    public static readonly DependencyProperty LowerThresholdProperty
        = DependencyProperty.Register(
            "LowerThreshold", typeof(int), typeof(TemperatureChartControl),
            new FrameworkPropertyMetadata(50, FrameworkPropertyMetadataOptions.AffectsRender, Redraw));

    public static readonly DependencyProperty UpperThresholdProperty
        = DependencyProperty.Register(
            "UpperThreshold", typeof(int), typeof(TemperatureChartControl),
            new FrameworkPropertyMetadata(60, FrameworkPropertyMetadataOptions.AffectsRender, Redraw));

    public TemperatureChartControl()
    {
        InitializeComponent();
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        base.OnRender(drawingContext);
        
        // Skips drawing while the size after padding is zero or less, for example before the first
        // layout pass; the negated comparison also rejects NaN.
        if (!(GetActualHeight() > 0) || !(GetActualWidth() > 0))
        {
            return;
        }

        // Example: ActualWidth 300 with padding 5 on each side gives GetActualWidth 280, because
        // the 20-unit minimum margin outweighs the 10 units of padding, so ChartCanvas is 240 wide
        // after the 40-unit axis.
        _canvasWidth = GetActualWidth() - _axisWidth;
        _canvasHeight = GetActualHeight();
        
        ChartCanvas.Width = _canvasWidth;
        ChartCanvas.Height = _canvasHeight;

        DrawDiagramm();
    }

    private void DrawDiagramm()
    {
        // A range of zero or less would give infinite or reversed coordinates in the converters,
        // so nothing is drawn and the previous shapes stay on the canvas.
        if (Maximum - Minimum <= 0)
        {
            return;
        }

        // Both canvases are cleared because each draw creates new shapes. Children added later
        // paint above earlier ones, so the background bands cover the grid lines where they
        // overlap, and the pointer label lies on top.
        ChartCanvas.Children.Clear();
        YAxisLabelCanvas.Children.Clear();
        DrawAxis();
        DrawBackground();
        SetPosition();
    }

    private void DrawAxis()
    {
        if (AxisSteps < 1)
        {
            return;
        }

        // Lines start at Minimum and advance by AxisSteps up to Maximum inclusive. With 0 to 100
        // and step 10 that gives 11 lines; step 30 gives 0, 30, 60 and 90, with no line at 100.
        for (var i = Minimum; i <= Maximum; i += AxisSteps)
        {
            var yAxisLine = new Line();
            // Minimum always maps to x 0, so each grid line spans the canvas from its left to its
            // right edge at the height of temperature i.
            yAxisLine.X1 = ConvertPositionToX(Minimum);
            yAxisLine.X2 = _canvasWidth;
            yAxisLine.Y1 = ConvertPositionToY(i);
            yAxisLine.Y2 = yAxisLine.Y1;
            yAxisLine.Stroke = (Brush) new BrushConverter().ConvertFromString("#333333");
            yAxisLine.StrokeThickness = 2;
            ChartCanvas.Children.Add(yAxisLine);
            
            var tempLabel = new TextBlock();
            tempLabel.Foreground = (Brush) new BrushConverter().ConvertFromString("#FFFFFF");
            tempLabel.Text = CelsiusOrFahrenheit(i) + (IsFahrenheit ? "°F" : "°C");
            tempLabel.FontSize = 14;
            tempLabel.TextAlignment = TextAlignment.Right;
            
            Canvas.SetLeft(tempLabel, 0);
            // The label is raised 10 units toward its grid line's height. Its x is 0 on the
            // separate YAxisLabelCanvas.
            Canvas.SetTop(tempLabel, yAxisLine.Y1 - 10);
            
            YAxisLabelCanvas.Children.Add(tempLabel);
        }
    }

    private void DrawBackground()
    {
        // Every threshold corner lies on the diagonal from bottom left (Minimum) to top right,
        // because x and y are both linear in the same temperature. yMax3 is where that diagonal
        // meets the right edge, and ConvertXToY returns 0 there.
        double xMin = ConvertPositionToX(Minimum);
        double xMax = ConvertPositionToX(LowerThreshold);
        double xMax2 = ConvertPositionToX(UpperThreshold);
        double xMax3 = _canvasWidth;

        double yMin = ConvertPositionToY(Minimum);
        double yMax = ConvertPositionToY(LowerThreshold);
        double yMax2 = ConvertPositionToY(UpperThreshold);
        double yMax3 = ConvertXToY(xMax3);

        // A threshold above Maximum maps to a negative y, and then no band is drawn at all. For
        // example, height 200, range 0 to 100 and UpperThreshold 120 give 200 − 240 = −40.
        if (!(yMin >= 0) || !(yMax >= 0) || !(yMax2 >= 0) || !(yMax3 >= 0))
        {
            return;
        }

        // The first band is the triangle under the diagonal from Minimum to LowerThreshold. The
        // second is the trapezoid between the thresholds, and the third runs from UpperThreshold
        // to the right edge. Each band further right gets a darker fill.
        var p = new Polygon();
        p.Points.Add(new Point(xMin, yMin));
        p.Points.Add(new Point(xMax, yMax));
        p.Points.Add(new Point(xMax, yMin));
        p.Fill = (Brush) new BrushConverter().ConvertFromString("#464646");
        ChartCanvas.Children.Add(p);

        p = new Polygon();
        p.Points.Add(new Point(xMax, yMin));
        p.Points.Add(new Point(xMax, yMax));
        p.Points.Add(new Point(xMax2, yMax2));
        p.Points.Add(new Point(xMax2, yMin));
        p.Fill = (Brush) new BrushConverter().ConvertFromString("#282828");
        ChartCanvas.Children.Add(p);

        p = new Polygon();
        p.Points.Add(new Point(xMax2, yMin));
        p.Points.Add(new Point(xMax2, yMax2));
        p.Points.Add(new Point(xMax3, yMax3));
        p.Points.Add(new Point(xMax3, yMin));
        p.Fill = (Brush) new BrushConverter().ConvertFromString("#1E1E1E");
        ChartCanvas.Children.Add(p);
    }

    private void SetPosition()
    {
        // The coordinates clamp Position up to Minimum, while the label text below uses the
        // unclamped value.
        Point position = default;
        position.X = ConvertPositionToX(Position < Minimum ? Minimum : Position);
        // The 9-unit lift is kept in PositionXY, and LineHeight measures from that point down to
        // the bottom edge, where Minimum lies. With height 200, range 0 to 100 and Position 50: y
        // = 100 − 9 = 91, LineHeight = 109.
        position.Y = ConvertPositionToY(Position < Minimum ? Minimum : Position) - 9;

        PositionXY = position;
        LineHeight = (int) (ConvertPositionToY(Minimum) - position.Y);
        
        StackPanel stackPanel = new StackPanel();
        stackPanel.Orientation = Orientation.Vertical;

        var bottomLabel = new TextBlock();
        bottomLabel.Foreground = (Brush) new BrushConverter().ConvertFromString("#FFFFFF");
        bottomLabel.Text = CelsiusOrFahrenheit(Position) + (IsFahrenheit ? "°F" : "°C");
        bottomLabel.FontSize = 25;
        bottomLabel.FontFamily = new FontFamily("Roboto Medium");
        bottomLabel.TextAlignment = TextAlignment.Center;
        stackPanel.Children.Add(bottomLabel);
        
        var bottomLabel2 = new TextBlock();
        bottomLabel2.Foreground = (Brush) new BrushConverter().ConvertFromString("#FFFFFF");
        bottomLabel2.Text = PointerText2;
        bottomLabel2.FontSize = 16;
        bottomLabel2.FontFamily = new FontFamily("Roboto Medium");
        bottomLabel2.TextAlignment = TextAlignment.Center;
        stackPanel.Children.Add(bottomLabel2);
        
        ChartCanvas.Children.Add(stackPanel);
        
        // Measuring and arranging right away gives the panel a real ActualWidth before it is
        // positioned, instead of waiting for the next layout pass.
        stackPanel.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
        stackPanel.Arrange(new Rect(0, 0, stackPanel.DesiredSize.Width, stackPanel.DesiredSize.Height));
        
        // The label is centred on the pointer except near the left edge. With the pointer at x 30
        // and a label 80 wide, left is −10, which is below 40, so the label is pinned to 0 and
        // left-aligned.
        double left = position.X - stackPanel.ActualWidth / 2;
        if (left < stackPanel.ActualWidth / 2)
        {
            left = 0;
            bottomLabel.TextAlignment = TextAlignment.Left;
            bottomLabel2.TextAlignment = TextAlignment.Left;
        }
        else
        {
            bottomLabel.TextAlignment = TextAlignment.Center;
            bottomLabel2.TextAlignment = TextAlignment.Center;
        }
        
        // The label's top sits 55 units above the lifted pointer point, which is 64 above the
        // temperature's own y.
        double top = position.Y - 55;
        
        Canvas.SetLeft(stackPanel, left);
        Canvas.SetTop(stackPanel, top);
    }

    private double ConvertPositionToY(int celsiusPos)
    {
        // The result is inverted because canvas y grows downwards, and the casts truncate. With
        // height 200 and range 0 to 100, temperature 50 gives 200 − (int)(2 × 50) = 100, and
        // Maximum gives 0.
        return (int) _canvasHeight - (int) (_canvasHeight / (Maximum - Minimum) * (celsiusPos - Minimum));
    }

    private double ConvertPositionToX(int celsiusPos)
    {
        // With width 400 and range 0 to 100, temperature 50 gives (int)(4 × 50) = 200.
        return (int) (_canvasWidth / (Maximum - Minimum) * (celsiusPos - Minimum));
    }

    private double ConvertXToY(double x)
    {
        // Gives the y of the line through (0, _canvasHeight) and (_canvasWidth, 0).
        return (-_canvasHeight / _canvasWidth) * x + _canvasHeight;
    }

    private double GetActualWidth()
    {
        // Removes the horizontal padding, but always removes at least 20 units in total, whichever
        // amount is larger.
        double width = ActualWidth - Padding.Left - Padding.Right;
        return width < ActualWidth - 20 ? width : ActualWidth - 20;
    }

    private double GetActualHeight()
    {
        return ActualHeight - Padding.Top - Padding.Bottom;
    }

    private double CelsiusOrFahrenheit(int celsius) => TemperatureHelper.CelsiusOrFahrenheit(IsFahrenheit, celsius);

    /// <summary>
    /// DrawBackground appends new band polygons to ChartCanvas here. Clearing only happens in
    /// DrawDiagramm, when the render scheduled by AffectsRender runs.
    /// </summary>
    private static void Redraw(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
        if (obj is TemperatureChartControl ctrl)
        {
            ctrl.DrawBackground();
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Sets the property value with PropertyChange event raise. Return change
    /// </summary>
    public virtual bool SetProperty<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null)
    {
        // object.Equals copes with null values, and no event is raised when the value is
        // unchanged.
        if (!Equals(field, newValue))
        {
            field = newValue;
            OnPropertyChanged(propertyName);
            return true;
        }
        return false;
    }
}
