namespace SSDFresh.Helper
{
    public static class TemperatureHelper
    {
        /// <summary>
        /// The temperature in °F when isFahrenheit, else unchanged in °C.
        /// </summary>
        public static double CelsiusOrFahrenheit(bool isFahrenheit, int celsius)
        {
            return isFahrenheit ? celsius * 9.0 / 5 + 32 : celsius;
        }
    }
}
