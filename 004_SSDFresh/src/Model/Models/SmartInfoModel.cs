namespace SSDFresh.Model.Models
{
    /// <summary>
    /// Class describing a smart info drive model
    /// </summary>
    public class SmartInfoModel
    {
        /// <summary>
        /// S.m.a.r.t. recommended threshold
        /// </summary>
        public int OptimalValue { get; set; }

        /// <summary>
        /// indicating whether the value is a bad (critical) value or not
        /// </summary>
        public bool IsCritical { get; set; }
    }
}
