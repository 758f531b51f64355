using System;

namespace SSDFresh.Helper
{
    /// <summary>
    /// The FLASHW_* flags of user32's FlashWindowEx.
    /// </summary>
    [Flags]
    public enum FlashWindowFlags : uint
    {
        None = 0,
        Caption = 1,
        Tray = 2,
        UntilActivated = 0xC
    }
}
