namespace Controller.Optimization
{
    /// <summary>
    /// A Windows setting the program reads and writes; enabled means optimised for an SSD.
    /// </summary>
    public abstract class OptimizationSetting
    {
        /// <summary>The setting's key, e.g. "Trim" (translation key "SSDFresh.Setting.Trim.Name").</summary>
        public abstract string NameKey { get; }

        public abstract bool IsEnabled { get; }

        public abstract void SetEnabled(bool enabled);
    }
}
