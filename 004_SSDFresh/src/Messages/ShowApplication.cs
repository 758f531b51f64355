namespace SSDFresh.Messages
{
    /// <summary>
    /// Asks the main window to come back from the tray or the taskbar.
    /// </summary>
    public class ShowApplication
    {
        public ShowApplicationFlags Flags { get; }

        public ShowApplication(ShowApplicationFlags flags)
        {
            Flags = flags;
        }
    }
}
