/*
 * Reads a XAML resource dictionary from a file and finds the language metadata entry inside it. A
 * caller loads the file first, then passes the resulting dictionary here to get its LanguageMeta
 * object.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using AbLanguage.Model;

namespace AbLanguage.Helpers
{
    /// <summary>
    /// Provides helper methods for language functionality within the application.
    /// </summary>
    internal static class InternalLanguageHelper
    {
        internal static string GetMetaKey(ResourceDictionary dictionary)
        {
            // Takes the first key that ends with "LanguageMeta", ignoring case, so
            // "EnLanguageMeta" matches. Returns null when no key matches.
            return dictionary.Keys.Cast<string>()
                .FirstOrDefault(p => p.Equals("LanguageMeta", StringComparison.InvariantCultureIgnoreCase) || p.EndsWith("LanguageMeta", StringComparison.CurrentCultureIgnoreCase));
        }

        internal static LanguageMeta GetLanguageMetaObjectFromLanguageResource(ResourceDictionary dictionary)
        {
            if (dictionary == null) return null;
            string key = GetMetaKey(dictionary);
            if (string.IsNullOrEmpty(key)) return null;
            // Yields null when the matched entry is not a LanguageMeta.
            return dictionary[key] as LanguageMeta;
        }

        internal static ResourceDictionary LoadLanguageFilesAsResourceDictionary(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            string content = File.ReadAllText(path);
            // A root element other than ResourceDictionary gives null, while malformed XAML makes
            // Parse throw.
            return XamlReader.Parse(content) as ResourceDictionary;
        }
    }
}
