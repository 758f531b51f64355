/*
 * Message carrying one DialogType, fixed once at construction.
 */
using SSDFresh.Model.Enums;

namespace SSDFresh.Model.Messages
{
    public class CreateDialog
    {
        public DialogType DialogType { get; }

        public CreateDialog(DialogType dialogType)
        {
            DialogType = dialogType;
        }
    }
}
