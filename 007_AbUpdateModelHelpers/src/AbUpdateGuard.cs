/*
 * Argument checks that throw ArgumentNullException, carrying the given parameter name, for null
 * values, blank strings, or app information lacking Features.
 */
using System;

namespace AbUpdate.Model.Helpers
{
    /// <summary>
    /// Guard class for AbUpdate, for checking if AbUpdate runs properly
    /// </summary>
    public static class AbUpdateGuard
    {
        public static void ThrowIfNull(object objectToCheck, string parameterName)
        {
            if (objectToCheck is null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }
        public static void ThrowIfNullOrWhitespace(string objectToCheck, string parameterName)
        {
            // Empty or whitespace-only strings such as "  " also fail here, and still raise
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(objectToCheck))
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        public static void ValidateAppInformation(AbCommons.Models.AppInformation appInformation)
        {
            ThrowIfNull(appInformation, nameof(appInformation));
            // Order matters: Features is read only after appInformation is known to be non-null.
            ThrowIfNull(appInformation.Features, nameof(appInformation.Features));
        }
    }
}
