/*
 * Draws a circular progress ring from a Percentage value and lets the user set that value by
 * dragging with the mouse. Percentage is turned into Angle in degrees (Percentage × 3.6). The
 * dependency-property callbacks redraw the value arc and the full interaction ring whenever Angle,
 * Radius, StrokeThickness or RadiusWithBorder changes. While a private flag is set by the mouse
 * handlers, each pointer position is turned into an angle by the law of cosines, snapped near the
 * quarter marks, and written back to Percentage, which feeds the same Angle path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SSDFresh.View.Controls
{
    /// <summary>
    /// Interaction logic for CircularProgressBar.xaml
    /// </summary>
    public partial class CircularProgressBar : UserControl
    {
        #region Properties

        #region Has Knob
        /// <summary>
        /// ActivateInteraction and DeactivateInteraction do nothing when this is false; ActivateInt
        /// and DeactivateInt do not check it.
        /// </summary>
        public static readonly DependencyProperty HasKnobProperty =
            DependencyProperty.Register("HasKnob", typeof(bool), typeof(CircularProgressBar),
                new PropertyMetadata(true, new PropertyChangedCallback(OnHasKnobChanged)));

        public bool HasKnob
        {
            get => (bool)GetValue(HasKnobProperty);
            set => SetValue(HasKnobProperty, value);
        }

        private static void OnHasKnobChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        } 
        #endregion

        #region Percentage
        /// <summary>
        /// OnPercentageChanged rejects a value below MinPercentage by restoring the previous one;
        /// no upper bound is checked here.
        /// </summary>
        public static readonly DependencyProperty PercentageProperty =
                    DependencyProperty.Register("Percentage", typeof(double), typeof(CircularProgressBar),
                        new PropertyMetadata(defaultValue: 65.0, new PropertyChangedCallback(OnPercentageChanged)));

        public double Percentage
        {
            get => (double)GetValue(PercentageProperty);
            set => SetValue(PercentageProperty, value);
        }
        #endregion

        #region Min Percentage
        public static readonly DependencyProperty MinPercentageProperty =
            DependencyProperty.Register("MinPercentage", typeof(double), typeof(CircularProgressBar),
                new PropertyMetadata(0.0, new PropertyChangedCallback(OnMinPercentageChanged)));

        public double MinPercentage
        {
            get => (double)GetValue(MinPercentageProperty);
            set => SetValue(MinPercentageProperty, value);
        }

        /// <summary>
        /// Empty, so raising MinPercentage does not re-check the current Percentage; the limit
        /// applies only to later Percentage changes.
        /// </summary>
        private static void OnMinPercentageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }
        #endregion

        #region Stroke Thickness
        /// <summary>
        /// Shares OnRadiusChanged with Radius, so after a change RadiusWithBorder becomes Radius
        /// plus this, e.g. 25 + 5 = 30.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty =
                    DependencyProperty.Register("StrokeThickness", typeof(int), typeof(CircularProgressBar),
                        new PropertyMetadata(defaultValue: 5, new PropertyChangedCallback(OnRadiusChanged)));

        public int StrokeThickness
        {
            get => (int)GetValue(StrokeThicknessProperty);
            set => SetValue(StrokeThicknessProperty, value);
        }
        #endregion

        #region Segment Color
        /// <summary>
        /// Has no change callback, so setting it does not trigger RenderArc or
        /// RenderInteractionArc.
        /// </summary>
        public static readonly DependencyProperty SegmentColorProperty =
                    DependencyProperty.Register("SegmentColor", typeof(Brush), typeof(CircularProgressBar), new PropertyMetadata(defaultValue: new SolidColorBrush(Colors.Red)));

        public Brush SegmentColor
        {
            get => (Brush)GetValue(SegmentColorProperty);
            set => SetValue(SegmentColorProperty, value);
        }
        #endregion

        #region Radius
        /// <summary>
        /// Changing Radius or StrokeThickness recomputes RadiusWithBorder and redraws, also when the
        /// sum stays the same.
        /// </summary>
        public static readonly DependencyProperty RadiusProperty =
                    DependencyProperty.Register("Radius", typeof(int), typeof(CircularProgressBar),
                        new PropertyMetadata(defaultValue: 25, new PropertyChangedCallback(OnRadiusChanged)));

        public int Radius
        {
            get => (int)GetValue(RadiusProperty);
            set => SetValue(RadiusProperty, value);
        }

        /// <summary>
        /// Example: Radius 40 with StrokeThickness 5 sets RadiusWithBorder to 45.
        /// </summary>
        private static void OnRadiusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var circularProgressBar = d as CircularProgressBar;
            circularProgressBar.RadiusWithBorder = circularProgressBar.Radius + circularProgressBar.StrokeThickness;
            // An unchanged sum raises no change of RadiusWithBorder, so the arcs are redrawn here.
            OnPropertyChanged(d, e);
        }
        #endregion

        #region Radius With Border
        /// <summary>
        /// Set only by OnRadiusChanged in this class; when the sum actually changes, its own
        /// callback also redraws both arcs.
        /// </summary>
        public static readonly DependencyProperty RadiusWithBorderProperty =
            DependencyProperty.Register("RadiusWithBorder", typeof(int), typeof(CircularProgressBar),
                new PropertyMetadata(25, new PropertyChangedCallback(OnPropertyChanged)));

        public int RadiusWithBorder
        {
            get => (int)GetValue(RadiusWithBorderProperty);
            set => SetValue(RadiusWithBorderProperty, value);
        }
        #endregion

        #region Angle
        /// <summary>
        /// Degrees clockwise from 12 o'clock. Every assignment, including those from SliderChange,
        /// redraws both arcs.
        /// </summary>
        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.Register("Angle", typeof(double), typeof(CircularProgressBar),
                new PropertyMetadata(defaultValue: 120.0, new PropertyChangedCallback(OnPropertyChanged)));

        public double Angle
        {
            get => (double)GetValue(AngleProperty);
            set => SetValue(AngleProperty, value);
        }
        #endregion
        #endregion

        public CircularProgressBar()
        {
            InitializeComponent();
            // The default Percentage never passes through OnPercentageChanged, so the matching
            // Angle is derived here: 65 × 360 / 100 = 234°, replacing Angle's own default of 120.
            Angle = Percentage * 360 / 100;
            RenderArc();
            RenderInteractionArc();
        }

        /// <summary>
        /// Example: Percentage 50 with MinPercentage 0 gives Angle 180.
        /// </summary>
        private static void OnPercentageChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var circularProgressBar = sender as CircularProgressBar;
            double newPercentage = Convert.ToDouble(args.NewValue);
            if (newPercentage >= circularProgressBar.MinPercentage)
            {
                circularProgressBar.Angle = circularProgressBar.Percentage * 360 / 100;
            }
            else
            {
                // Writing the old value re-enters this callback, which then derives Angle from
                // that old value.
                circularProgressBar.Percentage = Convert.ToDouble(args.OldValue);
            }
        }

        /// <summary>
        /// Shared redraw for Angle, RadiusWithBorder and, through OnRadiusChanged, Radius and
        /// StrokeThickness.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var circularProgressBar = (CircularProgressBar)sender;
            circularProgressBar.RenderArc();
            circularProgressBar.RenderInteractionArc();
        }

        /// <summary>
        /// Draws a straight line from the ring's centre (Radius, Radius) to the point at Angle on
        /// the circle, using the same box size and offset as the value arc.
        /// </summary>
        public void RenderKnob()
        {
            Point startPoint = new Point(Radius, Radius);
            Point endPoint = ComputeCartesianCoordinate(Angle, Radius);
            endPoint.X += Radius;
            endPoint.Y += Radius;

            KnobPathRoot.Width = Radius * 2 + StrokeThickness;
            KnobPathRoot.Height = Radius * 2 + StrokeThickness;
            KnobPathRoot.Margin = new Thickness(StrokeThickness, StrokeThickness, 0, 0);

            KnobPathFigure.StartPoint = startPoint;

            // Must adjust the end point so that it does not coincide with the start point
            if (startPoint.X == Math.Round(endPoint.X) && startPoint.Y == Math.Round(endPoint.Y))
            {
                endPoint.X -= 0.01;
            }
            KnobLineSegment.Point = endPoint;
        }

        /// <summary>
        /// Draws the value arc clockwise from 12 o'clock to Angle; redrawn whenever Angle, Radius,
        /// StrokeThickness or RadiusWithBorder changes.
        /// </summary>
        public void RenderArc()
        {
            // Path coordinates are local to a 2·Radius box, so (Radius, 0) is the top centre,
            // where angle 0 lies.
            Point arcStartPoint = new Point(Radius, 0);
            Point endPoint = ComputeCartesianCoordinate(Angle, Radius);
            // Moves the point from centre-based to box coordinates: with Radius 25 and Angle 90,
            // (25, 0) becomes (50, 25), the right edge.
            endPoint.X += Radius;
            endPoint.Y += Radius;
            // The box grows by StrokeThickness and is offset by it from the control's top-left
            // corner.
            pathRoot.Width = Radius * 2 + StrokeThickness;
            pathRoot.Height = Radius * 2 + StrokeThickness;
            pathRoot.Margin = new Thickness(StrokeThickness, StrokeThickness, 0, 0);

            // An ArcSegment picks the longer of the two possible arcs only when this is true, e.g.
            // for the default 234°.
            bool isLargeArc = Angle > 180.0;

            Size arcSize = new Size(Radius, Radius);

            pathFigure.StartPoint = arcStartPoint;

            // Must adjust the end point so that it does not coincide with the start point
            if (arcStartPoint.X == Math.Round(endPoint.X) && arcStartPoint.Y == Math.Round(endPoint.Y))
            {
                // At 360° the end point rounds to (25, 0), the start, so X becomes 24.99; Angle 0
                // is nudged the same way.
                endPoint.X -= 0.01;
            }
            arcSegment.Point = endPoint;
            arcSegment.Size = arcSize;
            arcSegment.IsLargeArc = isLargeArc;

        }

        /// <summary>
        /// Always a full ring at Radius, independent of Angle, sized and offset like the value arc.
        /// </summary>
        public void RenderInteractionArc()
        {
            Point arcStartPoint = new Point(Radius, 0);
            Point endPoint = ComputeCartesianCoordinate(360, Radius);
            endPoint.X += Radius;
            endPoint.Y += Radius;
            InteractionPath.Width = Radius * 2 + StrokeThickness;
            InteractionPath.Height = Radius * 2 + StrokeThickness;
            InteractionPath.Margin = new Thickness(StrokeThickness, StrokeThickness, 0, 0);

            // The end point is always 360°, so the arc must always take the long way round.
            bool isLargeArc = true;

            Size arcSize = new Size(Radius, Radius);

            InteractionPathFigure.StartPoint = arcStartPoint;

            // Must adjust the end point so that it does not coincide with the start point
            if (arcStartPoint.X == Math.Round(endPoint.X) && arcStartPoint.Y == Math.Round(endPoint.Y))
            {
                endPoint.X -= 0.01;
            }
            InteractionArcSegment.Point = endPoint;
            InteractionArcSegment.Size = arcSize;
            InteractionArcSegment.IsLargeArc = isLargeArc;

        }

        /// <summary>
        /// Subtracting 90 moves 0° to the top, and with WPF's downward Y axis angles grow
        /// clockwise: 180° gives (0, radius), the bottom. The origin is the circle's centre.
        /// </summary>
        Point ComputeCartesianCoordinate(double angle, double radius)
        {
            // Convert to radians
            double angleRad = (Math.PI / 180) * (angle - 90);

            double x = radius * Math.Cos(angleRad);
            double y = radius * Math.Sin(angleRad);

            return new Point(x, y);
        }

        private void SliderChange(Point clickPosition)
        {
            // Adds StrokeThickness because the paths are offset by that margin inside the control.
            var center = new Point(Radius + StrokeThickness, Radius + StrokeThickness);
            var topCenter = new Point(Radius + StrokeThickness, 0);
            double a;

            // a, b and c are the sides of the triangle formed by the centre, the top point and the
            // click; the angle at the centre comes from the law of cosines.
            double b;
            double c;
            // Points on the vertical line through the centre are set directly, which also avoids b
            // = 0 when the click is exactly at the centre.
            if (clickPosition.X == center.X)
            {
                // Compared with Radius rather than center.Y.
                if(clickPosition.Y > Radius)
                {
                    Angle = 180;
                }
                else
                {
                    // Keeps a nearly full ring at 360 instead of dropping to 0 when the top is
                    // hit.
                    if(Angle > 350)
                    {
                        Angle = 360;
                    }
                    else
                    {
                        Angle = 0;
                    }
                }
                return;
            }


            // Center Top Distance
            a = Radius + StrokeThickness;

            // Center ClickedPoint Distance
            b = Math.Sqrt(Math.Pow(center.Y - clickPosition.Y, 2) +
                          Math.Pow(center.X - clickPosition.X, 2));

            // Top ClickedPoint Distance
            c = Math.Sqrt(Math.Pow(topCenter.Y - clickPosition.Y, 2) +
                          Math.Pow(topCenter.X - clickPosition.X, 2));

            // Angle in Angles
            double angle = Math.Acos((a * a + b * b - c * c) / (2 * a * b));  // IN RADIANS
            // Example with Radius 25 and StrokeThickness 5: a click at (60, 30) gives a = b = 30
            // and c ≈ 42.43, so cos = 0 and the angle is 90°.
            angle = (angle / Math.PI) * 180.0;  // IN ANGLES

            // Acos only yields 0–180°, so clicks on the left half are mirrored: (0, 30) becomes
            // 270°.
            if (clickPosition.X < center.X)
                angle = 360 - angle;

            // Rejects jumps across the top: dragging from 355° to 5° (a difference of 350) leaves
            // Angle unchanged.
            if (Math.Abs(Angle - angle) < 270)
            {
                Angle = angle;
            }
            // Snapping applies even when the new angle was rejected, so the current Angle is
            // snapped.
            Angle = BendAngleToDefaultAngles(Angle); // Fix angle between 0-360 to default

            // Example: Angle 90 gives Percentage 25. The write goes through OnPercentageChanged
            // and its MinPercentage check.
            Percentage = (Angle / 360) * 100;
        }

        /// <summary>
        /// Floors the angle, then snaps it to 0, 90, 180, 270 or 360 when it lies within 7.2° of
        /// one of them.
        /// </summary>
        private double BendAngleToDefaultAngles(double angle)
        {
            angle = Math.Floor(angle);

            double halfSteps = 7.2; // Means Full 360° @ 50 steps = 360 / 50 = 7.2 
            int steps = 4; // Amount of options: now its: 0, 90, 180, 270 and 360

            if (angle < halfSteps) // Is between 0-7.2 -> Return 0°
            {
                return 0;
            }
            // Steps 0, 90, 180, 270, 360; for example 95.6 floors to 95, falls within 90 ± 7.2 and
            // returns 90.
            for (double i = 0; i < 361; i += (360 / steps))
            {
                if (angle >= i - halfSteps && angle <= i + halfSteps)
                {
                    return i;
                }
            }

            // Outside every band the floored angle is kept, e.g. 100.4 becomes 100.
            return angle;

        }

        /// <summary>
        /// Set and cleared by the mouse handlers and read by SliderChangeMove.
        /// </summary>
        private bool _interactionActive { get; set; }
        private void SliderChangeMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (_interactionActive)
            {
                // Positions are taken relative to the control, which matches the centre computed
                // in SliderChange.
                SliderChange(e.GetPosition(this));
            }
        }

        private void ActivateInteraction(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (HasKnob)
            {
                // Dragging starts only if capture succeeds; while captured, the path keeps
                // receiving mouse events after the pointer leaves it.
                if (((System.Windows.Shapes.Path)sender).CaptureMouse())
                {
                    _interactionActive = true;
                    SliderChange(e.GetPosition(this));
                }
            }
        }

        private void DeactivateInteraction(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (HasKnob)
            {
                ((System.Windows.Shapes.Path)sender).ReleaseMouseCapture();
                // Clears the flag so later moves stop changing the value.
                _interactionActive = false;
            }
        }

        private void ActivateInt(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Unlike ActivateInteraction, this neither checks HasKnob nor captures the mouse.
            _interactionActive = true;
            SliderChange(e.GetPosition(this));
        }
        private void DeactivateInt(object sender, System.Windows.Input.MouseEventArgs e)
        {
            _interactionActive = false;
        }

        private void Knob_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }

        private void Knob_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }
    }
}
