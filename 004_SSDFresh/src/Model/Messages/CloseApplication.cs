/*
 * A message type with no data; its type alone is the signal.
 */
namespace SSDFresh.Model.Messages
{
    public class CloseApplication
    {
    }
}
