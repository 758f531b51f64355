using System.Collections;
using System.Collections.Generic;
using System.Windows;
using AbCommons.Helper;
using AbLanguage.Helpers;
using AbLanguage.Model;

namespace AbLanguage
{
    /// <summary>
    /// The languages of one assembly. Its language dictionary (the one merged into the application)
    /// always holds the texts of the selected language, so DynamicResource bindings and
    /// TryFindResource follow a change.
    /// </summary>
    internal class AssemblyLanguage
    {
        private readonly LanguageMeta _builtInLanguage;
        private readonly ResourceDictionary _builtInTexts = new ResourceDictionary();

        public string Name { get; }

        /// <summary>
        /// The language built into the assembly comes first; LanguageHelper adds those of .lang files.
        /// </summary>
        public List<LanguageMeta> AvailableLanguages { get; } = new List<LanguageMeta>();

        /// <summary>
        /// Null until SetLanguage finds a language; until then the dictionary shows its built-in texts.
        /// </summary>
        public LanguageMeta SelectedLanguage { get; private set; }

        public ResourceDictionary ResourceDictionary { get; }

        public AssemblyLanguage(ResourceDictionary resourceDictionary)
        {
            ResourceDictionary = resourceDictionary;
            _builtInLanguage = InternalLanguageHelper.GetLanguageMetaObjectFromLanguageResource(resourceDictionary);
            Name = _builtInLanguage.AssemblyName;
            AvailableLanguages.Add(_builtInLanguage);

            // The dictionary's own entries are overwritten when another language is selected, so
            // the built-in texts are kept aside to switch back to. Reading realizes deferred
            // entries, which the GUI thread may do at the same time, hence the GUI thread.
            ViewHelper.ExecuteOnGuiThread(() =>
            {
                foreach (var key in resourceDictionary.Keys)
                {
                    _builtInTexts.Add(key, resourceDictionary[key]);
                }
            });
        }

        /// <summary>
        /// An unknown name, or a .lang file that can no longer be read, leaves the selection as it is.
        /// </summary>
        public void SetLanguage(string languageName)
        {
            var language = AvailableLanguages.Find(p => p.LanguageName == languageName);
            if (language == null)
            {
                return;
            }

            var texts = language == _builtInLanguage ? _builtInTexts : InternalLanguageHelper.LoadLanguageFilesAsResourceDictionary(language.FilePath);
            if (texts == null)
            {
                return;
            }

            // The texts are written as the dictionary's own entries: those shadow anything in its
            // MergedDictionaries, so merging the language there would not show. Changing a
            // dictionary of the application notifies the GUI, hence the GUI thread.
            ViewHelper.ExecuteOnGuiThread(() =>
            {
                lock (LanguageHelper.ApplicationCurrentMergeDictionariesLock)
                {
                    // Keys the chosen language lacks show their built-in text.
                    foreach (DictionaryEntry entry in _builtInTexts)
                    {
                        if (!texts.Contains(entry.Key))
                        {
                            ResourceDictionary[entry.Key] = entry.Value;
                        }
                    }

                    foreach (DictionaryEntry entry in texts)
                    {
                        if (!(entry.Value is LanguageMeta))
                        {
                            ResourceDictionary[entry.Key] = entry.Value;
                        }
                    }

                    SelectedLanguage = language;
                }
            });
        }

        public string GetTranslation(string key)
        {
            lock (LanguageHelper.ApplicationCurrentMergeDictionariesLock)
            {
                return ResourceDictionary.Contains(key) ? ResourceDictionary[key] as string ?? string.Empty : string.Empty;
            }
        }
    }
}
