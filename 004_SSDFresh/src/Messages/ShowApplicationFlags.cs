/*
 * Bit options carried by ShowApplication; combine them, e.g. Activate | FlashTaskbar.
 */
using System;

namespace SSDFresh.Messages
{
    [Flags]
    public enum ShowApplicationFlags
    {
        None = 0,
        Activate = 1,
        FlashTaskbar = 2,
        FlashWindow = 4,
        MakeTopmost = 8
    }
}
