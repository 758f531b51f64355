namespace SSDFresh.Model
{
    /// <summary>
    /// A drive the user chose not to watch, matched by SerialNumber.
    /// </summary>
    public class IgnoredDevice
    {
        public string ProductName { get; set; }

        public string SerialNumber { get; set; }
    }
}
