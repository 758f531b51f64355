/*
 * Message carrying one view name as a string, fixed at construction.
 */
namespace SSDFresh.Model.Messages
{
    public class SelectView
    {
        public string View { get; }

        public SelectView(string view)
        {
            View = view;
        }
    }
}
