// Stand-in for AbDefault.AbstractApplication of the maker's shared library AbDefault:
// only the member this project calls (Language, the application's language service).
using AbLanguage;

namespace AbDefault
{
    public static class AbstractApplication
    {
        public static LanguageHelper Language => LanguageHelper.Instance;
    }
}
