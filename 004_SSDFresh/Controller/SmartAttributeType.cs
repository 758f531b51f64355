namespace Controller.SmartData
{
    /// <summary>
    /// S.M.A.R.T. attribute ids. The program reads some ids under two names; both are aliases of
    /// the same id.
    /// </summary>
    public enum SmartAttributeType
    {
        /// <summary>Any id not listed here.</summary>
        Undefined = 0,
        PowerOnHoursCount = 9,
        PowerCycleCount = 12,
        ReportedUncorrectableErrors = 187,
        UncorrectableErrorsTotal = ReportedUncorrectableErrors,
        Temperature = 194,
        TemperatureCelsius = Temperature,
        LBAsWritten = 241,
        TotalHostWritesGiB = LBAsWritten,
        LBAsRead = 242,
        TotalNandWritesGiB = 249
    }
}
