/*
 * Draws one WPF pie slice: a line from the centre to the rim at Rotation degrees, then a clockwise
 * arc sweeping Angle degrees, closed back to the centre. Setting Percent, directly or through the
 * PercentDp dependency property's change callback, recomputes Angle and invalidates the shape, so
 * DefiningGeometry rebuilds the path through DrawGeometry.
 */
using System.Windows;

namespace SSDFresh.Model
{
    public class PieChartSegment : System.Windows.Shapes.Shape
    {
        private double _percent;

        /// <summary>
        /// CentreX, CentreY, Radius and Rotation are plain properties, so changing them does not
        /// invalidate the shape by itself.
        /// </summary>
        public double CentreX { get; set; }

        public double CentreY { get; set; }

        public double Radius { get; set; }

        public double Rotation { get; set; }

        public double Angle { get; set; }

        public int PercentDp
        {
            get
            {
                return (int)GetValue(PercentDpProperty);
            }
            set
            {
                SetValue(PercentDpProperty, value);
            }
        }
        
        public static readonly  DependencyProperty PercentDpProperty =
            DependencyProperty.Register("PercentDp", typeof(int), typeof (PieChartSegment), 
                new PropertyMetadata(0, new PropertyChangedCallback(OnPercentDpChanged)));
        private static void OnPercentDpChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var segment = d as PieChartSegment;
            // Forwards the bound int to Percent so Angle is recomputed and the shape redrawn.
            segment.Percent = (int)e.NewValue;
        }
        public double Percent
        {
            get => _percent;
            set
            {
                _percent = value;
                // Maps percent to degrees, e.g. 25 gives 90 and 75 gives 270.
                Angle = (Percent * 360) / (100);
                // The shape keeps its geometry until it is measured and rendered again.
                InvalidateMeasure();
                InvalidateVisual();
            }
        }


        #region Constructors

        public PieChartSegment()
        {
            this.Fill = System.Windows.Media.Brushes.Red;
        }

        #endregion


        public static System.Windows.Point ComputeCartesianCoordinate(double angle, double radius)
        {
            // convert to radians
            var angleRad = (System.Math.PI / 180.0) * (angle - 90);
          
            // Subtracting 90 degrees and the downward screen y make angles run clockwise from
            // twelve o'clock: angle 0 gives (0, -radius), the top, and 90 gives (radius, 0).
            var x = radius * System.Math.Cos(angleRad);
            var y = radius * System.Math.Sin(angleRad);

            return new System.Windows.Point(x, y);
        }

        /// <summary> 
        /// Creates the geometry used by the shape. Required by the Shape class. 
        /// </summary> 
        protected override System.Windows.Media.Geometry DefiningGeometry
        {
            get
            {
                var geom = new System.Windows.Media.StreamGeometry();
                geom.FillRule = System.Windows.Media.FillRule.EvenOdd;
                using (var context = geom.Open())
                    DrawGeometry(context);

                return geom;
            }
        }


        #region Methods

        private void DrawGeometry(System.Windows.Media.StreamGeometryContext context)
        {
            var startPoint = new Point(CentreX, CentreY);

            // Compute the end point.
            var endPoint = PieChartSegment.ComputeCartesianCoordinate(Rotation, Radius);
            // Shifts the rim point from being relative to the origin to being relative to the
            // centre.
            endPoint.Offset(CentreX, CentreY);

            var endPoint2 = ComputeCartesianCoordinate(Rotation+Angle, Radius);
            endPoint2.Offset(CentreX, CentreY);

            var size = new Size(Radius, Radius);
            // ArcTo takes the shorter arc unless told otherwise, so a 270 degree slice needs the
            // large-arc flag.
            var isLargeArc = Angle > 180.0;

            context.BeginFigure(startPoint, true /* is filled */, true /* is closed */);
            context.LineTo(endPoint, true /* is stroked */, true /* is smooth join */);
            context.ArcTo(endPoint2, size, 0 /* rotation angle */, isLargeArc,
                System.Windows.Media.SweepDirection.Clockwise, true /* is stroked */, true /* is smooth join */);
        }

        #endregion
    }
}
