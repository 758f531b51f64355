/*
 * Draws a circular progress arc that covers CurrentCount/OverallCount of 360 degrees, along with a
 * percentage label and a brush that switches when the two counts match. Changes to the counts,
 * AutoStart, Radius or StrokeThickness all lead into StartTimer. StartTimer either sets the final
 * angle at once or, when AutoStart is on and OverallCount is positive, raises AngleValue step by
 * step on a DispatcherTimer. Each assignment to AngleValue redraws the arc through RenderArc,
 * which turns angles into points on a circle centred at RadiusInclStroke. Label, MainCircleBrush,
 * ShowFullCircle and RadiusInclStroke are computed properties, so the dependency-property
 * callbacks raise PropertyChanged for them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace SSDFresh.View.Controls
{
    /// <summary>
    /// Interaction logic for ProgressGauge.xaml
    /// </summary>
    public partial class ProgressGauge : UserControl, INotifyPropertyChanged
    {
        #region Variables
        /// <summary>
        /// Animation length in milliseconds, used as the AnimationTime default and as the
        /// replacement for any value that is zero or negative.
        /// </summary>
        private static readonly int _defaultAnimationTime = 500;

        /// <summary>
        /// One full turn in degrees; GetAngle scales it by the count ratio, and each timer tick
        /// advances by it divided by OverallCount.
        /// </summary>
        private readonly double _angleEnd = 360;
        /// <summary>
        /// The arc always starts at 0 degrees, which ComputeCartesianCoordinate places at the
        /// right-hand edge of the circle.
        /// </summary>
        private readonly double _angleStart = 0;

        private bool _showFullCircle;
        /// <summary>
        /// Set while a DispatcherTimer runs, so repeated StartTimer calls from the callbacks do not
        /// start a second timer; the tick clears it when it stops the timer.
        /// </summary>
        private bool _timerStarted = false;
        private double _angleValue;
        /// <summary>
        /// Captured on the thread that builds the control; the timer tick runs each step through
        /// it.
        /// </summary>
        private readonly Dispatcher _dispatcher;

        public static readonly DependencyProperty ActiveSegmentBrushProperty = DependencyProperty.Register("ActiveSegmentBrush", typeof(Brush), typeof(ProgressGauge), new UIPropertyMetadata(Brushes.Gray, BrushCallback));

        /// <summary>
        /// Its callback only raises change notifications, and ShowFullCircle reads false whenever
        /// Active is false.
        /// </summary>
        public static readonly DependencyProperty ActiveProperty = DependencyProperty.Register("Active", typeof(bool), typeof(ProgressGauge), new UIPropertyMetadata(LabelCallback));

        /// <summary>
        /// GetPeriod divides this value across the animation steps.
        /// </summary>
        public static readonly DependencyProperty AnimationTimeProperty = DependencyProperty.Register("AnimationTime", typeof(int), typeof(ProgressGauge), new UIPropertyMetadata(_defaultAnimationTime, AnimationTimeCallback));

        /// <summary>
        /// Switching this calls StartTimer, which chooses between animating and jumping straight to
        /// the target angle.
        /// </summary>
        public static readonly DependencyProperty AutoStartProperty = DependencyProperty.Register("AutoStart", typeof(bool), typeof(ProgressGauge), new UIPropertyMetadata(false, AutostartCallback));

        public static readonly DependencyProperty BackgroundSegmentBrushProperty = DependencyProperty.Register("BackgroundSegmentBrush", typeof(Brush), typeof(ProgressGauge), new UIPropertyMetadata(Brushes.Black));

        public static readonly DependencyProperty CurrentCountProperty = DependencyProperty.Register("CurrentCount", typeof(double), typeof(ProgressGauge), new UIPropertyMetadata(CurrentCountCallback));

        public static readonly DependencyProperty FullSegmentBrushProperty = DependencyProperty.Register("FullSegmentBrush", typeof(Brush), typeof(ProgressGauge), new UIPropertyMetadata(Brushes.Green, BrushCallback));

        public static readonly DependencyProperty InternalMarginProperty = DependencyProperty.Register("InternalMargin", typeof(Thickness), typeof(ProgressGauge), new UIPropertyMetadata(new Thickness(0)));

        public static readonly DependencyProperty OverallCountProperty = DependencyProperty.Register("OverallCount", typeof(double), typeof(ProgressGauge), new UIPropertyMetadata(OverallCountCallback));

        /// <summary>
        /// Radius and StrokeThickness both feed RadiusInclStroke, so a change to either one
        /// notifies it and re-runs StartTimer.
        /// </summary>
        public static readonly DependencyProperty RadiusProperty = DependencyProperty.Register("Radius", typeof(double), typeof(ProgressGauge), new UIPropertyMetadata((double)0, RefreshRadiusInclStrokeCallback));

        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(int), typeof(ProgressGauge), new UIPropertyMetadata(0, RefreshRadiusInclStrokeCallback));

        public static readonly DependencyProperty HideProgressBarProperty = DependencyProperty.Register("HideProgressBar", typeof(bool), typeof(ProgressGauge), new PropertyMetadata(false));
        #endregion

        #region Public Method
        public ProgressGauge()
        {
            InitializeComponent();
            _dispatcher = Dispatcher.CurrentDispatcher;

            AnimationTime = _defaultAnimationTime;

            // StartTimer runs again once the control is loaded, so the arc reflects whatever
            // values are set by then.
            this.Loaded += delegate { StartTimer(); };
        }

        /// <summary>
        /// With AutoStart on and OverallCount above zero, resets to 0 and steps 360/OverallCount
        /// degrees per tick until the next step would pass GetAngle()+1. Example: OverallCount 4,
        /// CurrentCount 2 and AnimationTime 500 give a 250 ms period and 90-degree steps; the ticks
        /// reach 90 and then 180, and the third step (270, which is at least 181) stops the timer.
        /// Otherwise the angle is set directly, or the full circle is shown.
        /// </summary>
        public void StartTimer()
        {
            if (AutoStart && OverallCount > 0)
            {
                // Each tick re-reads GetAngle, so count changes during a run reach the running
                // timer without restarting it.
                if (_timerStarted) return;
                _timerStarted = true;
                // RenderArc ignores equal start and end angles, so the arc drawn before stays
                // visible until the first tick.
                AngleValue = 0;
                int period = GetPeriod();

                var timer = new DispatcherTimer(DispatcherPriority.Render);
                timer.Interval = new TimeSpan(0, 0, 0, 0, period);
                timer.Tick += delegate
                {
                    _dispatcher.Invoke(new Action(() =>
                    {
                        ShowFullCircle = false;
                        double angleValue = AngleValue + _angleEnd / OverallCount;

                        // The 1-degree margin still lets a step that lands exactly on the target
                        // be drawn. With OverallCount 4 and CurrentCount 4, the steps 90 through
                        // 360 are drawn, and the 450 step stops the timer with ShowFullCircle set.
                        if (angleValue >= GetAngle() + 1)
                        {
                            if (OverallCount == CurrentCount)
                            {
                                ShowFullCircle = true;
                            }

                            timer.Stop();
                            _timerStarted = false;
                            return;
                        }

                        if (OverallCount == CurrentCount && angleValue >= GetAngle() + 1)
                        {
                            ShowFullCircle = true;
                        }

                        AngleValue = angleValue;
                    }));
                };
                timer.Start();
            }
            else
            {
                // A 0.1 tolerance treats nearly equal double counts as complete and shows the full
                // circle in place of an arc.
                if (Math.Abs(OverallCount - CurrentCount) <= 0.1)
                {
                    ShowFullCircle = true;
                }
                else
                {
                    ShowFullCircle = false;
                    // Without animation, the arc jumps straight to the target angle.
                    AngleValue = GetAngle();
                }
            }
        }

        public string Label
        {
            get
            {
                // Formats the ratio as a percentage with no decimals using the current culture, so
                // 2 of 4 gives 50 %. When OverallCount is 0, the double division yields infinity
                // or NaN rather than throwing.
                return string.Format("{0:P0}", (CurrentCount / OverallCount));
            }
        }

        public double RadiusInclStroke
        {
            get
            {
                // The outer radius. RenderArc uses it both as the circle centre and as half the
                // path size: Radius 40 with StrokeThickness 5 gives a 90 by 90 path centred at
                // (45,45).
                return Radius + StrokeThickness;
            }
        }

        public double AngleValue
        {
            get
            {
                return _angleValue;
            }
            set
            {
                _angleValue = value;
                // Every assignment redraws the arc from 0 degrees to the new angle.
                RenderArc(MainCircle, MainFigure, MainArc, _angleStart, _angleValue);
            }
        }

        public Brush MainCircleBrush
        {
            get
            {
                // Uses exact equality, so the full brush appears only when the counts are
                // identical, unlike the 0.1 tolerance in StartTimer.
                return (CurrentCount == OverallCount) ?
                    FullSegmentBrush : ActiveSegmentBrush;
            }
        }

        public bool ShowFullCircle
        {
            get
            {
                // The stored flag takes effect only while Active is true.
                return Active && _showFullCircle;
            }
            set
            {
                _showFullCircle = value;
                OnPropertyChanged("ShowFullCircle");
            }
        }
        #endregion

        #region DependencyProperties
        [Browsable(true)]
        [Category("Common")]
        public Brush ActiveSegmentBrush
        {
            get { return (Brush)GetValue(ActiveSegmentBrushProperty); }
            set { SetValue(ActiveSegmentBrushProperty, value); }
        }

        [Browsable(true)]
        [Category("Common")]
        public bool Active
        {
            get { return (bool)GetValue(ActiveProperty); }
            set { SetValue(ActiveProperty, value); }
        }

        [Browsable(true)]
        [Category("Common")]
        public int AnimationTime
        {
            get { return (int)GetValue(AnimationTimeProperty); }
            set { SetValue(AnimationTimeProperty, value); }
        }

        [Browsable(true)]
        [Category("Common")]
        public bool AutoStart
        {
            get { return (bool)GetValue(AutoStartProperty); }
            set { SetValue(AutoStartProperty, value); }
        }

        [Browsable(true)]
        [Category("Common")]
        public Brush BackgroundSegmentBrush
        {
            get { return (Brush)GetValue(BackgroundSegmentBrushProperty); }
            set { SetValue(BackgroundSegmentBrushProperty, value); }
        }

        [Browsable(true)]
        [Category("Common")]
        public double CurrentCount
        {
            get { return (double)GetValue(CurrentCountProperty); }
            set { SetValue(CurrentCountProperty, value); }
        }

        [Browsable(true)]
        [Category("Common")]
        public Brush FullSegmentBrush
        {
            get { return (Brush)GetValue(FullSegmentBrushProperty); }
            set { SetValue(FullSegmentBrushProperty, value); }
        }

        [Browsable(true)]
        [Category("Common")]
        public Thickness InternalMargin
        {
            get { return (Thickness)GetValue(InternalMarginProperty); }
            set { SetValue(InternalMarginProperty, value); }
        }

        [Browsable(true)]
        [Category("Common")]
        public double OverallCount
        {
            get { return (double)GetValue(OverallCountProperty); }
            set { SetValue(OverallCountProperty, value); }
        }

        [Browsable(true)]
        [Category("Common")]
        public double Radius
        {
            get { return (double)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        [Browsable(true)]
        [Category("Common")]
        public int StrokeThickness
        {
            get { return (int)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        [Browsable(true)]
        [Category("Common")]
        public bool HideProgressBar
        {
            get { return (bool)GetValue(HideProgressBarProperty); }
            set { SetValue(HideProgressBarProperty, value); }
        }
        #endregion

        #region DependenyCallbacks
        private static void AnimationTimeCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var gauge = (ProgressGauge)d;
            var animationTime = (int)e.NewValue;
            // Setting AnimationTime inside its own callback re-enters with 500, which is positive,
            // so the recursion ends after one round.
            gauge.AnimationTime = (animationTime > 0) ? animationTime : _defaultAnimationTime;
        }

        private static void AutostartCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var gauge = (ProgressGauge)d;
            gauge.StartTimer();
        }

        private static void BrushCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var gauge = (ProgressGauge)d;
            gauge.OnPropertyChanged("MainCircleBrush");
        }

        private static void CurrentCountCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var gauge = (ProgressGauge)d;
            gauge.OnPropertyChanged("MainCircleBrush");
            gauge.OnPropertyChanged("Label");
            // The new count changes both the target angle and the step period, so StartTimer runs
            // again.
            gauge.StartTimer();
        }

        private static void OverallCountCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var gauge = (ProgressGauge)d;
            gauge.OnPropertyChanged("MainCircleBrush");
            gauge.OnPropertyChanged("Label");
            gauge.StartTimer();
        }

        private static void LabelCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var gauge = (ProgressGauge)d;
            gauge.OnPropertyChanged("Label");
            // ShowFullCircle reads Active as well.
            gauge.OnPropertyChanged("ShowFullCircle");
        }

        private static void RefreshRadiusInclStrokeCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var gauge = (ProgressGauge)d;
            // RadiusInclStroke has no change notification of its own, so it is raised here before
            // the arc is redrawn.
            gauge.OnPropertyChanged("RadiusInclStroke");
            gauge.StartTimer();
        }
        #endregion

        #region Private Methods
        private int GetPeriod()
        {
            // When CurrentCount has reached OverallCount, the time is split over OverallCount
            // steps; otherwise it is split over the remaining count, so 500 ms with 4 and 1 gives
            // 166. The int cast truncates, so an OverallCount above AnimationTime gives 0.
            if (OverallCount <= CurrentCount)
                return (int)(AnimationTime / OverallCount);
            else
                return (int)(AnimationTime / (OverallCount - CurrentCount));
        }

        private double GetAngle()
        {
            // Maps the count ratio onto degrees, so 3 of 4 gives 270.
            return _angleEnd * CurrentCount / OverallCount;
        }

        private void RenderArc(Path path, PathFigure figure, ArcSegment arc, double angleStart, double angleEnd)
        {
            // Equal angles describe no arc, so the existing geometry is left untouched.
            if (angleStart == angleEnd) return;

            var start = ComputeCartesianCoordinate(angleStart, Radius, RadiusInclStroke, RadiusInclStroke);
            var end = ComputeCartesianCoordinate(angleEnd, Radius, RadiusInclStroke, RadiusInclStroke);
            path.Width = RadiusInclStroke * 2;
            path.Height = RadiusInclStroke * 2;

            // Устанавливаем флаги LargeArc и SweepClockwise
            var isLargeArc = angleEnd > 180;
            // WPF's y axis points down, so rising angles move clockwise on screen, matching this
            // flag when angleEnd exceeds angleStart.
            var sweepClockwise = angleEnd > angleStart;

            var radiusSize = new Size(Radius, Radius);
            figure.StartPoint = start;

            // At 360 degrees the end point lands back on the start, and an ArcSegment whose end
            // equals its start draws nothing, so the end is nudged 0.01 to the left. Only the end
            // is rounded, so this matches when the start coordinates are whole numbers.
            if (start.X == Math.Round(end.X) && start.Y == Math.Round(end.Y))
            {
                end.X -= 0.01;
            }

            arc.Point = end;
            arc.Size = radiusSize;
            arc.IsLargeArc = isLargeArc;
            arc.SweepDirection = sweepClockwise ? SweepDirection.Clockwise : SweepDirection.Counterclockwise;
        }

        private static double ConvertToRadiants(double angle)
        {
            // Degrees to radians, so 180 becomes π.
            return (Math.PI / 180) * angle;
        }

        private static Point ComputeCartesianCoordinate(double angle, double radius, double centerX = 0, double centerY = 0)
        {
            // convert to radians
            var angleRad = ConvertToRadiants(angle);

            // Angle 90 with radius 40 and centre (45,45) gives (45,85), the bottom of the circle,
            // because y grows downward.
            var x = centerX + Math.Cos(angleRad) * radius;
            var y = centerY + Math.Sin(angleRad) * radius;

            return new Point(x, y);
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notifies bindings of the computed properties, which are not dependency properties and
        /// raise nothing themselves.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this,
                new PropertyChangedEventArgs(propertyName));
        }
    }
}
