/*
 * Empty class with no members; it does not implement ICommand.
 */
using System.Windows;

namespace SSDFresh.ViewModel.Commands
{
    public class ShowApplicationCommand
    {
    }
}
