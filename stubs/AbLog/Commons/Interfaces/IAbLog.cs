// Stand-in for AbLog.Commons.Interfaces.IAbLog of the maker's shared library AbLog:
// only the members this project calls.
namespace AbLog.Commons.Interfaces
{
    public interface IAbLog
    {
        void Info(string message);

        void Debug(string message);

        void Warn(string message);
    }
}
