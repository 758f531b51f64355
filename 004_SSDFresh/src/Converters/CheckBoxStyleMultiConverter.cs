/*
 * Picks a button style from six bound values: the element used for resource lookup, then the
 * checked, selected, tutorial-selected, live-analysis-selected and in-tutorial flags. Selection
 * picks the green or red family. Within it, the tutorial-selected flag wins, then in-tutorial (red
 * family only), then checked versus unchecked.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SSDFresh.Converters
{
    public class CheckBoxStyleMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var element = values[0] as FrameworkElement;
            var styleKey = "";
            // If the second value is not a boolean, no style is looked up and null is returned.
            if (values[1].GetType() != typeof(bool)) return null;

            var isChecked = System.Convert.ToBoolean(values[1]);
            var isSelected = System.Convert.ToBoolean(values[2]);
            var isTutorialSelected = System.Convert.ToBoolean(values[3]);
            var isLiveAnalysisSelected = System.Convert.ToBoolean(values[4]);
            var inTutorial = System.Convert.ToBoolean(values[5]);

            if (isSelected)
            {
                if (isTutorialSelected) styleKey = "GreenTutorialButtonStyle";
                else if (isChecked) styleKey = "GreenOnButtonStyle";
                else styleKey = "GreenOffButtonStyle";
            }
            else
            {
                if (isTutorialSelected) styleKey = "RedTutorialButtonStyle";
                else if (inTutorial) styleKey = "BlueOnButtonStyle";
                else if (isChecked) styleKey = "RedOnButtonStyle";
                else styleKey = "RedOffButtonStyle";
            }

            // TryFindResource searches upward from the element, so these keys must be reachable
            // from it; a missing key falls back to the default style.
            var style = (Style)element.TryFindResource(styleKey);
            if (style == null) style = (Style)element.TryFindResource("MyDefaultStyleName");
            return style;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way only; styles cannot be converted back into flags.
            throw new NotSupportedException();
        }
    }
}
