/*
 * Content host that exposes title, title visibility, padding and content as dependency properties
 * for styles, templates and bindings. Each CLR wrapper only forwards to GetValue or SetValue on
 * its registered field, and no change callbacks run.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using AbCommons.Helper;

namespace SSDFresh.View.Controls;

public class BorderWidget : ContentControl
{
    public static readonly DependencyProperty TitleProperty =
        DependencyProperty.Register("Title", typeof(string), typeof(BorderWidget));

    /// <summary>
    /// Defaults to true when never set.
    /// </summary>
    public static readonly DependencyProperty ShowTitleProperty =
        DependencyProperty.Register("ShowTitle", typeof(bool), typeof(BorderWidget),
            new UIPropertyMetadata(true));

    /// <summary>
    /// Registered apart from Control's own padding property, with a default of a uniform 20 on
    /// every side.
    /// </summary>
    public static readonly DependencyProperty PaddingProperty =
        DependencyProperty.Register("Padding", typeof(Thickness), typeof(BorderWidget),
            new UIPropertyMetadata(new Thickness(20)));

    public static readonly DependencyProperty ContentProperty =
        DependencyProperty.Register("Content", typeof(object), typeof(BorderWidget));


    public BorderWidget()
    {
        DebugHelper.IsDesignTime();
    }

    [Browsable(true)]
    [Category("Custom")]
    public string Title
    {
        get => (string)GetValue(TitleProperty);

        set => SetValue(TitleProperty, value);
    }


    [Browsable(true)]
    [Category("Custom")]
    public bool ShowTitle
    {
        get => (bool)GetValue(ShowTitleProperty);

        set => SetValue(ShowTitleProperty, value);
    }

    [Browsable(true)]
    [Category("Custom")]
    public Thickness Padding
    {
        get => (Thickness)GetValue(PaddingProperty);

        set => SetValue(PaddingProperty, value);
    }

    /// <summary>
    /// Hides the base Content, so values set through this wrapper go to the separately registered
    /// ContentProperty, not to ContentControl's.
    /// </summary>
    [Browsable(true)]
    [Category("Custom")]
    public new object Content
    {
        get => GetValue(ContentProperty);

        set => SetValue(ContentProperty, value);
    }
}
