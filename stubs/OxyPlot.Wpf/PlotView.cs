// Stand-in for OxyPlot.Wpf.PlotView of the third-party package OxyPlot.Wpf: a plain, empty
// control under the package's XAML namespace. It renders no plot (the program sets no model on it).
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf
{
    public class PlotView : Control
    {
    }
}
