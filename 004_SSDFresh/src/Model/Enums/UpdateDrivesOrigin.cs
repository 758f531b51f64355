namespace SSDFresh.Model.Enums
{
    /// <summary>
    /// What caused the drive lists to be updated.
    /// </summary>
    public enum UpdateDrivesOrigin
    {
        IgnoredDrives,
        DrivesChanged
    }
}
