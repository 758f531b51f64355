namespace SSDFresh.Model.Models
{
    /// <summary>
    /// One changed setting and the value it has now.
    /// </summary>
    public class OptimizationDifferenceItem
    {
        public string NameKey { get; set; }

        public bool NewValue { get; set; }
    }
}
