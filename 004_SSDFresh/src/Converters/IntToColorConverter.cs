/*
 * Maps an integer to one of three brushes assigned in XAML by turning it into an optimization
 * state and testing that state against the Ok, Medium and NotOk groups in that order.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using SSDFresh.Helper;

namespace SSDFresh.Converters
{
    public class IntToColorConverter : IValueConverter
    {
        public SolidColorBrush GoodColor { get; set; }
        public SolidColorBrush MediumColor { get; set; }
        public SolidColorBrush BadColor { get; set; }


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any non-int input throws instead of falling back to a colour.
            if (!(value is int)) throw new Exception("Converter got wrong datatype!");

            var status = OptimizationState.GetState((int) value);

            // HasFlag is true only when every bit of status is inside the group, and a zero status
            // matches Ok; the first matching group wins.
            if (Helper.State.Ok.HasFlag(status))
                return GoodColor;
            if (Helper.State.Medium.HasFlag(status))
                return MediumColor;
            if (Helper.State.NotOk.HasFlag(status))
                return BadColor;

            // A state outside all three groups throws.
            throw new ArgumentOutOfRangeException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Leaves the bound source unchanged.
            return Binding.DoNothing;
        }
    }
}
