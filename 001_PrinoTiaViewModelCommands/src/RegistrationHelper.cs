using System.Linq;
using System.Windows;

namespace PrinoTia
{
    public static class RegistrationHelper
    {
        /// <summary>
        /// The Name a program gives its registration dialog window (Name="RegistrationWindow").
        /// </summary>
        private const string RegistrationWindowName = "RegistrationWindow";

        /// <summary>
        /// Closes the program's open registration dialog; registers nothing. Call it on the GUI
        /// thread, as a command bound to a button is.
        /// </summary>
        public static void CloseRegistraiton()
        {
            if (Application.Current == null)
            {
                return;
            }

            foreach (var window in Application.Current.Windows.OfType<Window>().Where(w => w.Name == RegistrationWindowName).ToList())
            {
                window.Close();
            }
        }
    }
}
