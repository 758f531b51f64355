/*
 * Message pairing a DialogType with the UserControl for it; both are fixed at construction.
 */
using System.Windows.Controls;
using SSDFresh.Model.Enums;

namespace SSDFresh.Model.Messages
{
    public class ShowDialog
    {
        public DialogType DialogType { get; }
        public UserControl Dialog { get; }

        public ShowDialog(DialogType dialogType, UserControl dialog)
        {
            DialogType = dialogType;
            Dialog = dialog;
        }
    }
}
