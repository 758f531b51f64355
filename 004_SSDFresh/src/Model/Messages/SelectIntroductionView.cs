namespace SSDFresh.Model.Messages
{
    /// <summary>
    /// Names the control the introduction view shows.
    /// </summary>
    public class SelectIntroductionView
    {
        public string Control { get; }

        public SelectIntroductionView(string control)
        {
            Control = control;
        }
    }
}
