/*
 * A drive temperature reading and whether it is already in Fahrenheit, published for the
 * notification service to show as a warning.
 */
namespace SSDFresh.Model.Messages
{
    public class ShowTemperatureNotification
    {
        public int Temperature { get; }
        public bool IsFahrenheit { get; }

        public ShowTemperatureNotification(int temperature, bool isFahrenheit)
        {
            Temperature = temperature;
            IsFahrenheit = isFahrenheit;
        }
    }
}
