// Stand-in for AbNotification.Interface.ICustomNotification of the maker's shared library
// AbNotification: only what the notification host uses.
using System;
using System.Windows.Controls;

namespace AbNotification.Interface
{
    public interface ICustomNotification
    {
        /// <summary>
        /// The content the host shows.
        /// </summary>
        UserControl UserControl { get; }

        /// <summary>
        /// Raised by the notification to ask the host to close it.
        /// </summary>
        event EventHandler Close;
    }
}
