using SSDFresh.Model.Enums;

namespace SSDFresh.Model.Messages
{
    /// <summary>
    /// Closes the open dialog when its type is listed; no types close whatever dialog is open.
    /// </summary>
    public class CloseDialog
    {
        public DialogType[] DialogTypes { get; }

        public CloseDialog(params DialogType[] dialogTypes)
        {
            DialogTypes = dialogTypes.Length > 0 ? dialogTypes : null;
        }
    }
}
