namespace AbLanguage.Model
{
    /// <summary>
    /// Describes one language of one assembly. Language dictionaries and .lang files declare it in
    /// XAML under a key ending in "LanguageMeta".
    /// </summary>
    public class LanguageMeta
    {
        public string LanguageName { get; set; }

        /// <summary>
        /// The .lang file the language was read from; null for the language built into the assembly.
        /// </summary>
        public string FilePath { get; set; }

        public string AssemblyName { get; set; }
    }
}
