// Stand-in for AbApi.Interfaces.IAbApiEventHandler of the maker's shared library AbApi.
namespace AbApi.Interfaces
{
    public interface IAbApiEventHandler
    {
    }
}
