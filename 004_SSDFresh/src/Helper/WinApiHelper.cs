/*
 * Restore hands ShowWindow a window's native handle and a show mode chosen from activate. Flash
 * fills a FLASHWINFO with that handle, the caller's flags and a count, sets its size, and passes
 * it to FlashWindowEx.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace SSDFresh.Helper
{
    /// <summary>
    /// Window calls that WPF does not offer, through user32.
    /// </summary>
    public static class WinApiHelper
    {
        /// <summary>
        /// ShowWindow codes: 9 restores and activates; 4 shows without activating.
        /// </summary>
        private const int SW_RESTORE = 9;
        private const int SW_SHOWNOACTIVATE = 4;

        /// <summary>
        /// Sequential layout keeps the field order FlashWindowEx reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public FlashWindowFlags dwFlags;
            /// <summary>
            /// Set to uint.MaxValue in Flash.
            /// </summary>
            public uint uCount;
            public uint dwTimeout;
        }

        [DllImport("user32.dll")]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Restores the minimised window, giving it the focus only when activate is true.
        /// </summary>
        public static void Restore(Window window, bool activate)
        {
            ShowWindow(new WindowInteropHelper(window).Handle, activate ? SW_RESTORE : SW_SHOWNOACTIVATE);
        }

        public static void Flash(Window window, FlashWindowFlags flags)
        {
            var info = new FLASHWINFO
            {
                hwnd = new WindowInteropHelper(window).Handle,
                dwFlags = flags,
                uCount = uint.MaxValue
            };
            // Set after the other fields so the structure can be measured; FlashWindowEx reads
            // this size.
            info.cbSize = (uint)Marshal.SizeOf(info);
            FlashWindowEx(ref info);
        }
    }
}
