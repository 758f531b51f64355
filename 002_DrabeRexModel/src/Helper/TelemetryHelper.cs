using System;

namespace DrabeRex.Model.Helper
{
    public static class TelemetryHelper
    {
        /// <summary>
        /// True for a UUID in its canonical form, 32 hex digits in groups of 8-4-4-4-12.
        /// </summary>
        public static bool IsUuid(string value)
        {
            return Guid.TryParseExact(value, "D", out _);
        }
    }
}
