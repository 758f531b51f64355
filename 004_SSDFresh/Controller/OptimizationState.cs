using System;
using Controller.Optimization;

namespace SSDFresh.Helper
{
    /// <summary>
    /// How many of the program's optimisation items are enabled. Each value is one bit; Ok, Medium
    /// and NotOk are the groups the overview colours.
    /// </summary>
    [Flags]
    public enum State
    {
        AllOptimized = 1,
        MostOptimized = 2,
        FewOptimized = 4,
        NoneOptimized = 8,
        Ok = AllOptimized,
        Medium = MostOptimized | FewOptimized,
        NotOk = NoneOptimized
    }

    public static class OptimizationState
    {
        private static readonly int _numberOfItems = OptimizationSettings.CreateItems().Count;

        /// <summary>
        /// All items enabled: AllOptimized; at least half: MostOptimized; at least one:
        /// FewOptimized; none: NoneOptimized.
        /// </summary>
        public static State GetState(int numberOfOptimizedItems)
        {
            if (numberOfOptimizedItems >= _numberOfItems)
            {
                return State.AllOptimized;
            }

            if (numberOfOptimizedItems * 2 >= _numberOfItems)
            {
                return State.MostOptimized;
            }

            return numberOfOptimizedItems > 0 ? State.FewOptimized : State.NoneOptimized;
        }
    }
}
