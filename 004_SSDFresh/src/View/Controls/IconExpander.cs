/*
 * Expander that carries two UserControl icon slots and an interaction flag as dependency
 * properties for its style or template to use. Apart from registration and wrapper forwarding, it
 * adds no behavior.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace SSDFresh.View.Controls;

public class IconExpander : Expander
{
    /// <summary>
    /// Typed as UserControl, so SetValue rejects any other element type; both icon slots default to
    /// null.
    /// </summary>
    public static readonly DependencyProperty IconProperty =
        DependencyProperty.Register("Icon", typeof(UserControl), typeof(IconExpander),
            new PropertyMetadata(null));

    public static readonly DependencyProperty IconUncheckedProperty =
        DependencyProperty.Register("IconUnchecked", typeof(UserControl), typeof(IconExpander),
            new PropertyMetadata(null));

    /// <summary>
    /// Defaults to false; nothing in this class reads it.
    /// </summary>
    public static readonly DependencyProperty InteractionNeededProperty =
        DependencyProperty.Register("InteractionNeeded", typeof(bool), typeof(IconExpander),
            new PropertyMetadata(false));

    /// <summary>
    /// Browsable and Category list these wrappers under Common in the designer's property grid.
    /// </summary>
    [Browsable(true)]
    [Category("Common")]
    public UserControl Icon
    {
        get => (UserControl)GetValue(IconProperty);

        set => SetValue(IconProperty, value);
    }

    [Browsable(true)]
    [Category("Common")]
    public UserControl IconUnchecked
    {
        get => (UserControl)GetValue(IconUncheckedProperty);

        set => SetValue(IconUncheckedProperty, value);
    }

    [Browsable(true)]
    [Category("Common")]
    public bool InteractionNeeded
    {
        get => (bool)GetValue(InteractionNeededProperty);

        set => SetValue(InteractionNeededProperty, value);
    }
}
