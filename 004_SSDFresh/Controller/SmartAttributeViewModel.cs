using Controller.SmartData;

namespace SSDFresh.ViewModel.ViewModels
{
    /// <summary>
    /// One row of a drive's S.M.A.R.T. table.
    /// </summary>
    public class SmartAttributeViewModel
    {
        public int Id { get; set; }

        /// <summary>The id as two upper-case hex digits, e.g. "09" or "C2".</summary>
        public string HexId { get; set; }

        public SmartAttributeType Type { get; set; }

        /// <summary>The normalised current value, in decimal.</summary>
        public string Value { get; set; }

        /// <summary>The 48-bit raw value, in decimal.</summary>
        public string RawValue { get; set; }
    }
}
