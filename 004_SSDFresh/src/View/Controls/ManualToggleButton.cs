using System.Windows.Controls.Primitives;

namespace SSDFresh.View.Controls;

public class ManualToggleButton : ToggleButton
{
    /// <summary>
    /// Empty override stops a click from flipping IsChecked, while Click and Command still fire;
    /// the checked state changes only when set from code or a binding.
    /// </summary>
    protected override void OnToggle()
    {
    }
}
