// Stand-in for AbCommons.Helper.ViewHelper of the maker's shared library AbCommons:
// only the member this project calls (ExecuteOnGuiThread).
using System;
using System.Windows;

namespace AbCommons.Helper
{
    public static class ViewHelper
    {
        /// <summary>
        /// Runs the action on the dispatcher of the WPF application, waiting for it when called from
        /// another thread. Without an application the action runs at once on the calling thread.
        /// </summary>
        public static void ExecuteOnGuiThread(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
                return;
            }

            dispatcher.Invoke(action);
        }
    }
}
