// Stand-in for AbApi.Models.ApiEventHandler of the maker's shared library AbApi:
// the kinds of event an API response can ask the program to handle (only the one this project uses).
namespace AbApi.Models
{
    public enum ApiEventHandler
    {
        PopUpDialogWithButtons
    }
}
