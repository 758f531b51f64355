using System.Globalization;

namespace SSDFresh.Helper
{
    /// <summary>
    /// The unit a size is given in; each step is 1024 times the one before.
    /// </summary>
    public enum DataSize
    {
        GByte,
        TByte
    }

    public static class DataSizeStringHelper
    {
        private static readonly string[] _unitNames = { "GB", "TB" };

        /// <summary>
        /// Moves up to the largest unit that keeps the value at 1 or above and shows one decimal,
        /// e.g. 465.76 GByte gives "465.8 GB", 1863 GByte "1.8 TB".
        /// </summary>
        public static string GetStringForDataSize(double value, DataSize unit)
        {
            while (value >= 1024 && unit < DataSize.TByte)
            {
                value /= 1024;
                unit++;
            }

            return value.ToString("0.#", CultureInfo.CurrentCulture) + " " + _unitNames[(int) unit];
        }
    }
}
