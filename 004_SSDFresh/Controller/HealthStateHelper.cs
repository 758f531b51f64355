namespace SSDFresh.Helper
{
    /// <summary>
    /// A drive's health, ordered: a higher state is healthier.
    /// </summary>
    public enum HealthState
    {
        Bad,
        Warning,
        Good
    }

    public static class HealthStateHelper
    {
        private const int _goodFrom = 70;
        private const int _warningFrom = 30;

        /// <summary>
        /// Life in percent: 70 and above is Good, 30 to 69 Warning, below 30 Bad.
        /// </summary>
        public static HealthState GetState(int life)
        {
            if (life >= _goodFrom)
            {
                return HealthState.Good;
            }

            return life >= _warningFrom ? HealthState.Warning : HealthState.Bad;
        }
    }
}
