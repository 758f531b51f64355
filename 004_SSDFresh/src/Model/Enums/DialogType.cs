namespace SSDFresh.Model.Enums
{
    /// <summary>
    /// The dialogs the main window can show over its content.
    /// </summary>
    public enum DialogType
    {
        WmiServiceNotRunning,
        CloseAppWatcherWhileActive
    }
}
