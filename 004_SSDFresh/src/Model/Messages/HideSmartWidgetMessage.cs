/*
 * Message type without data; its type alone is the signal.
 */
namespace SSDFresh.Model.Messages
{
    public class HideSmartWidgetMessage
    {
    }
}
