namespace SSDFresh.Model.Messages
{
    /// <summary>
    /// Adds the device to the ignored devices when Ignore is true, else takes it off that list.
    /// </summary>
    public class IgnoreDrive
    {
        public IgnoredDevice Device { get; }
        public bool Ignore { get; }

        public IgnoreDrive(IgnoredDevice device, bool ignore)
        {
            Device = device;
            Ignore = ignore;
        }
    }
}
