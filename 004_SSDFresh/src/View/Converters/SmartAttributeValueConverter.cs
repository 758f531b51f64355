/*
 * Turns a SmartAttributeViewModel into the text shown for an attribute value. A Value of "0" shows
 * the translated None text whatever the type. Otherwise the attribute type picks the format: a
 * translated hours or times template, a temperature in °C or °F according to the app setting, the
 * raw value, a data size for write totals, or the value unchanged. Design time, null input and any
 * exception all yield an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using AbCommons.Helper;
using AbDefault;
using Controller.SmartData;
using SSDFresh.Helper;
using SSDFresh.Model.Enums;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.View.Converters
{
    [ValueConversion(typeof(SmartAttributeViewModel), typeof(string))]
    public class SmartAttributeValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (DebugHelper.IsDesignTime() || value == null)
            {
                return "";
            }

            try
            {
                var vm = (SmartAttributeViewModel) value;
                if ((vm.Value.Equals("0")))
                {
                    return AbstractApplication.Language.GetTranslation("SSDFresh.SmartAttribute.Values.None");
                }
                

                switch (vm.Type)
                {
                    case SmartAttributeType.PowerOnHoursCount:
                        return string.Format(AbstractApplication.Language.GetTranslation("SSDFresh.SmartAttribute.Values.Hours"), vm.Value);
                    case SmartAttributeType.PowerCycleCount:
                        return string.Format(AbstractApplication.Language.GetTranslation("SSDFresh.SmartAttribute.Values.Times"), vm.Value);
                    case SmartAttributeType.TemperatureCelsius:
                        // This combination of raw value and value is shown as unknown rather than
                        // as 100 degrees.
                        if (vm.RawValue.Equals("0") && vm.Value.Equals("100"))
                        {
                            return AbstractApplication.Language.GetTranslation("SSDFresh.SmartAttribute.Values.Unknown");
                        }

                        if (App.Settings.ShowFahrenheit)
                        {
                            // The arithmetic is integer, multiplying before dividing. For example,
                            // 37 °C gives 37 × 9 = 333, then 333 / 5 = 66, plus 32 = 98 °F, so
                            // fractions are truncated.
                            var fahrenheitValue = (int.Parse(vm.Value) * 9/5) + 32;
                            return $"{fahrenheitValue}°F";
                        }

                        return $"{vm.Value}°C";
                    case SmartAttributeType.UncorrectableErrorsTotal:
                        return vm.RawValue;
                    case SmartAttributeType.TotalNandWritesGiB:
                    case SmartAttributeType.TotalHostWritesGiB:
                        // Value is read as a number of GiB using the current culture; text that
                        // cannot be parsed ends in the catch.
                        return DataSizeStringHelper.GetStringForDataSize(double.Parse(vm.Value), DataSize.GByte);
                    default:
                        return vm.Value;
                }
            }
            catch
            {
                // This covers a value of another type failing the cast as well as failures from
                // int or double parsing.
                return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
