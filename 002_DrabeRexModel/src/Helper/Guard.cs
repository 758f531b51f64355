/*
 * Static precondition checks that throw an exception carrying the parameter name when a value is
 * null, blank, outside a numeric range or rejected by TelemetryHelper.IsUuid.
 * ValidateAppInformation combines two of the null checks for an AppInformation and its Features.
 */
using System;
using AbCommons.Models;

namespace DrabeRex.Model.Helper
{
    public static class Guard
    {
        public static void ThrowIfNull(object objectToCheck, string parameterName)
        {
            if (objectToCheck == null)
                throw new ArgumentNullException(parameterName);
        }

        public static void ThrowIfNullOrWhitespace(string objectToCheck, string parameterName)
        {
            if (string.IsNullOrWhiteSpace(objectToCheck))
                throw new ArgumentNullException(parameterName);
        }

        public static void ThrowIfNullorLess(int objectToCheck, string parameterName)
        {
            // Zero is rejected as well as negatives, so only 1 or more passes: 0 throws, 1
            // returns.
            if (objectToCheck <= 0)
                throw new ArgumentNullException(parameterName);
        }

        public static void ThrowIfLessThanNull(int objectToCheck, string parameterName)
        {
            // Zero passes here; only negative values throw.
            if (objectToCheck < 0)
                throw new ArgumentNullException(parameterName);
        }

        public static void ThrowIfOutOfBounds(int objectToCheck, int minValue, int maxValue, string parameterName)
        {
            // Both bounds are inclusive: with min 1 and max 10, both 1 and 10 pass, while 0 and 11
            // throw.
            if (objectToCheck > maxValue || objectToCheck < minValue) 
                throw new ArgumentNullException(parameterName);
        }

        public static void ThrowIfNoUuid(string objectToCheck, string parameterName)
        {
            if (!TelemetryHelper.IsUuid(objectToCheck))
                throw new ArgumentNullException(parameterName);
        }

        public static void ValidateAppInformation(AppInformation appInformation)
        {
            ThrowIfNull(appInformation, nameof(appInformation));
            // The instance is checked first so that Features is read only on a non-null object.
            ThrowIfNull(appInformation.Features, nameof(appInformation.Features));
        }
    }
}
