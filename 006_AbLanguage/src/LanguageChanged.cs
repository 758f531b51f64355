/*
 * Handlers of this type receive the description of the language just selected.
 */
using AbLanguage.Model;

namespace AbLanguage
{
    public delegate void LanguageChanged(LanguageMeta language);
}
