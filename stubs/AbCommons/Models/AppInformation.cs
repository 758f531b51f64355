// Stand-in for AbCommons.Models.AppInformation of the maker's shared library AbCommons:
// only the member this project reads (Features).
namespace AbCommons.Models
{
    public class AppInformation
    {
        public object Features { get; set; }
    }
}
