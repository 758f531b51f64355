/*
 * Keeps one shared registry of per-assembly language resources and switches them all to the same
 * language. Init, which must run first, collects Language.xaml dictionaries from the WPF
 * application's merged dictionaries and attaches the .lang files in Assets/Languages to them.
 * AddDynamicAssembly can register more assemblies afterwards. Init and SetLanguage do their work
 * on a thread-pool task and raise their events back on the GUI thread. The main (entry) assembly's
 * entry supplies the language list and the current selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using AbCommons.Helper;
using AbCommons.Models;
using AbLanguage.Helpers;
using AbLanguage.Model;
using System.Globalization;

namespace AbLanguage
{
    public class LanguageHelper
    {
        /// <summary>
        /// Guards only the lazy creation of the singleton in Instance.
        /// </summary>
        private static readonly object SingletonLock = new object();
        /// <summary>
        /// Taken around every change this class makes to
        /// Application.Current.Resources.MergedDictionaries.
        /// </summary>
        internal static readonly object ApplicationCurrentMergeDictionariesLock = new object();

        private static LanguageHelper _instance;

        /// <summary>
        /// Keyed by AssemblyLanguage.Name, with the main assembly included. Both AddDynamicAssembly
        /// and SetLanguageInternal lock this dictionary, because a language change can walk it on a
        /// worker task while an assembly is being added.
        /// </summary>
        private readonly Dictionary<string, AssemblyLanguage> _assemblyLanguages = new Dictionary<string, AssemblyLanguage>();
        private LocalizedAppInformationHelper _localizedAppInformationHelper;
        /// <summary>
        /// Stays null when there is no WPF Application or the entry assembly's Language.xaml is not
        /// merged. Languages is then empty and SelectedLanguage is null.
        /// </summary>
        private AssemblyLanguage _mainAssemblyLanguage;

        /// <summary>
        /// Init sets this to true even when no Application exists and nothing was loaded.
        /// </summary>
        public bool IsInitialized
        {
            get; private set;
        }

        public event LanguageChanged LanguageChanged;
        public event LanguageChanged InitializationFinished;

        public static LanguageHelper Instance
        {
            get
            {
                // Double-checked: the lock is taken only while no instance exists yet, and the
                // second check stops two threads from each creating one.
                if (_instance == null)
                {
                    lock (SingletonLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new LanguageHelper();
                        }
                    }
                }

                return _instance;
            }
        }

        private LanguageHelper() { }
        
        public List<LanguageMeta> Languages
        {
            get
            {
                // Hands back the main assembly's own list, so a language attached later from a
                // .lang file shows up here too.
                if (_mainAssemblyLanguage != null)
                {
                    return _mainAssemblyLanguage.AvailableLanguages;
                }

                return new List<LanguageMeta>();
            }
        }

        /// <summary>
        /// Reflects the main assembly only; other assemblies follow it through SetLanguageInternal.
        /// </summary>
        public LanguageMeta SelectedLanguage => _mainAssemblyLanguage?.SelectedLanguage;

        /// <summary>
        /// Use Init(String language) instead. AppInformation is not needed anymore.
        /// </summary>
        [Obsolete("Use Init(String language) instead. AppInformation is not needed anymore.")]
        public async Task<LanguageMeta> Init(AppInformation appInfo, string language = null)
        {
            // Ignores appInfo and behaves exactly like Init(string).
            return await Task.Factory.StartNew(() =>
            {
                try
                {
                    Init();
                    language = string.IsNullOrWhiteSpace(language) ? GetBestInitialLanguage() : language;

                    var selectedLanguage = SetLanguageInternal(language, false);
                    OnInitializationFinished(selectedLanguage);

                    return selectedLanguage;
                }
                catch (TaskCanceledException)
                {
                    return null;
                }
            });
        }

        /// <summary>
        /// Inits AbLanguage. Has to be called before using AbLanguage
        /// </summary>
        /// <param name="language">The initial language that should be applied after initialization</param>
        public async Task<LanguageMeta> Init(string language)
        {
            // Runs on a worker task so that loading files does not block the caller. Cancellation
            // of the task yields null instead of an exception.
            return await Task.Factory.StartNew(() =>
            {
                try
                {
                    Init();
                    // A null or whitespace argument makes the language come from the current
                    // culture, which can still produce null when no language is available.
                    language = string.IsNullOrWhiteSpace(language) ? GetBestInitialLanguage() : language;

                    // Passing false means the first selection raises InitializationFinished only,
                    // never LanguageChanged.
                    var selectedLanguage = SetLanguageInternal(language, false);
                    OnInitializationFinished(selectedLanguage);

                    return selectedLanguage;
                }
                catch (TaskCanceledException)
                {
                    return null;
                }
            });
        }

        /// <summary>
        /// Adds a new assembly to the AbLanguage manager and loads all available languages and localizations from the assembly.
        /// </summary>
        public void AddDynamicAssembly(Assembly assembly, string languageFileDirectory = null)
        {
            // Requires Init first; without it the main assembly's entry and the current selection
            // would not be known.
            if (!IsInitialized)
            {
                throw new InvalidOperationException("AbLanguage has to be initialized before you add dynamic assemblies!");
            }

            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }
            
            var assemblyName = assembly.GetName().Name;
            var resourceDictionary = new ResourceDictionary();
            // The assembly must carry its texts at Resources/Languages/Language.xaml under its
            // simple name. Otherwise loading this source fails.
            resourceDictionary.Source = new Uri($"pack://application:,,,/{assemblyName};component/Resources/Languages/Language.xaml");

            // Rejects a dictionary that holds no LanguageMeta object.
            var assemblyLanguageMetaObject = InternalLanguageHelper.GetLanguageMetaObjectFromLanguageResource(resourceDictionary);
            if (assemblyLanguageMetaObject == null)
            {
                throw new KeyNotFoundException("LanguageMeta object not found in referenced ResourceDictionary");
            }

            var assemblyLanguage = new AssemblyLanguage(resourceDictionary);
            // An assembly that is already registered returns quietly: its dictionary is not merged
            // a second time and no files are reloaded.
            if (_assemblyLanguages.ContainsKey(assemblyLanguage.Name))
            {
                return;
            }

            // An empty or missing directory falls back to the application's Assets/Languages
            // folder.
            if (string.IsNullOrEmpty(languageFileDirectory) || !Directory.Exists(languageFileDirectory))
            {
                languageFileDirectory = GetLangDir();
            }

            // A one-entry dictionary is passed, so only .lang files naming this assembly are
            // attached. Entries already registered do not receive their files a second time.
            FillAssemblyLanguagesWithLanguageFiles(languageFileDirectory, new Dictionary<string, AssemblyLanguage>()
                                    {
                                        {
                                            assemblyLanguage.Name, assemblyLanguage
                                        }
                                    });
            // A language change on a worker task may be reading the dictionary meanwhile.
            lock (_assemblyLanguages)
            {
                _assemblyLanguages.Add(assemblyLanguage.Name, assemblyLanguage);
            }

            // Once merged into the application resources, the texts update with every later
            // language switch.
            lock (ApplicationCurrentMergeDictionariesLock)
            {
                // Add assembly language to application to update it when language is changed by AbLanguage
                Application.Current?.Resources.MergedDictionaries.Add(resourceDictionary);
            }
            
            // Brings the new assembly up to the language that is already active.
            if (SelectedLanguage != null)
            {
                assemblyLanguage.SetLanguage(SelectedLanguage.LanguageName);
            }
        }

        public async Task<LanguageMeta> SetLanguage(LanguageMeta lang)
        {
            // A null meta becomes a null name, which SetLanguage(string) resolves from the
            // culture.
            return await SetLanguage(lang?.LanguageName);
        }

        public async Task<LanguageMeta> SetLanguage(string lang)
        {
            return await Task.Factory.StartNew(() =>
            {
                try
                {
                    // Null picks the best language for the current culture.
                    lang = lang ?? GetBestInitialLanguage();
                    // Picking the active language again returns at once and raises no
                    // LanguageChanged.
                    if (SelectedLanguage?.LanguageName == lang)
                    {
                        return SelectedLanguage;
                    }

                    return SetLanguageInternal(lang);
                }
                catch (TaskCanceledException)
                {
                    return null;
                }
            });
        }

        public string GetTranslation(string assemblyName, string key)
        {
            // An unknown assembly or a blank key gives an empty string instead of throwing.
            if (string.IsNullOrWhiteSpace(assemblyName) ||
                string.IsNullOrWhiteSpace(key) ||
                _assemblyLanguages.Count == 0 ||
                !_assemblyLanguages.ContainsKey(assemblyName))
            {
                return string.Empty;
            }

            return _assemblyLanguages[assemblyName].GetTranslation(key);
        }

        /// <summary>
        /// Looks the key up among the texts of the program's own (entry) assembly.
        /// </summary>
        public string GetTranslation(string key)
        {
            // Uses the entry assembly's simple name, the same key under which Init registers the
            // main assembly.
            return GetTranslation(Assembly.GetEntryAssembly().GetName().Name, key);
        }

        private void Init()
        {
            // Without a WPF Application there are no merged dictionaries to read, so nothing is
            // loaded.
            if (Application.Current != null)
            {
                _localizedAppInformationHelper = new LocalizedAppInformationHelper();
                _localizedAppInformationHelper.Init();

                var mainDictionary = GetMainAppLanguageDictionary();
                if (mainDictionary != null)
                {
                    _mainAssemblyLanguage = new AssemblyLanguage(mainDictionary);
                    // A second run of Init would add this key again, and Dictionary.Add rejects
                    // that with an ArgumentException.
                    _assemblyLanguages.Add(_mainAssemblyLanguage.Name, _mainAssemblyLanguage);
                }

                // Runs after the main entry is set, so the main dictionary is skipped and not
                // added twice.
                FillAssemblyLanguagesFromReferencedLanguageDictionaries(_assemblyLanguages, _mainAssemblyLanguage);

                // Files whose AssemblyName matches no registered assembly are dropped.
                FillAssemblyLanguagesWithLanguageFiles(GetLangDir(), _assemblyLanguages);
            }

            IsInitialized = true;
        }

        private string GetLangDir()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets", "Languages");
        }

        /// <summary>
        /// Example: a file de.lang whose meta names assembly "Foo" is appended to Foo's
        /// AvailableLanguages, with FilePath set to that file. Unreadable files and files without a
        /// meta object are skipped.
        /// </summary>
        private static void FillAssemblyLanguagesWithLanguageFiles(string langDir, Dictionary<string, AssemblyLanguage> assemblyLanguages)
        {
            if (string.IsNullOrEmpty(langDir))
            {
                return;
            }

            if (!Directory.Exists(langDir))
            {
                return;
            }

            var langFiles = Directory.GetFiles(langDir, "*.lang");
            if (langFiles.Length == 0)
            {
                return;
            }

            foreach (var langFile in langFiles)
            {
                var langResDic = InternalLanguageHelper.LoadLanguageFilesAsResourceDictionary(langFile);
                if (langResDic == null)
                {
                    continue;
                }

                var languageMetaObject = InternalLanguageHelper.GetLanguageMetaObjectFromLanguageResource(langResDic);
                if (languageMetaObject == null)
                {
                    continue;
                }

                languageMetaObject.FilePath = langFile;
                if (assemblyLanguages != null && assemblyLanguages.ContainsKey(languageMetaObject.AssemblyName))
                {
                    assemblyLanguages[languageMetaObject.AssemblyName].AvailableLanguages.Add(languageMetaObject);
                }
            }
        }

        private static void FillAssemblyLanguagesFromReferencedLanguageDictionaries(Dictionary<string, AssemblyLanguage> assemblyLanguages, AssemblyLanguage mainAssemblyLanguage)
        {
            // Matches any merged dictionary whose source ends in "/Language.xaml", ignoring case,
            // whichever assembly it comes from.
            var langRs = Application.Current.Resources.MergedDictionaries
                    .Where(rd => rd.Source != null && rd.Source.ToString().EndsWith("/Language.xaml", StringComparison.InvariantCultureIgnoreCase)).ToList();
            if (langRs.Count <= 0)
            {
                return;
            }

            foreach (var langR in langRs)
            {
                // Compares by reference against the dictionary found for the main assembly.
                if (mainAssemblyLanguage != null && mainAssemblyLanguage.ResourceDictionary == langR)
                {
                    continue;
                }

                var assemblyLanguage = new AssemblyLanguage(langR);
                // Two dictionaries that yield the same Name make Add throw, and this aborts Init.
                assemblyLanguages.Add(assemblyLanguage.Name, assemblyLanguage);
            }
        }

        private static ResourceDictionary GetMainAppLanguageDictionary()
        {
            var entryAssembly = Assembly.GetEntryAssembly();
            var mainAssemblyName = entryAssembly.GetName().Name;

            // Requires the exact pack URI text. A source written in another form, or with a
            // different case, is not found as the main dictionary.
            return Application.Current.Resources.MergedDictionaries.FirstOrDefault(dic => dic.Source != null && dic.Source.ToString() == $"pack://application:,,,/{mainAssemblyName};component/Resources/Languages/Language.xaml");
        }
        
        private void OnInitializationFinished(LanguageMeta selectedLanguage)
        {
            // Init and SetLanguage run on worker tasks, so both events are marshalled to the GUI
            // thread before handlers run.
            ViewHelper.ExecuteOnGuiThread(() =>
                {
                    InitializationFinished?.Invoke(selectedLanguage);
                });
        }

        private void OnLanguageChanged(LanguageMeta selectedLanguage)
        {
            ViewHelper.ExecuteOnGuiThread(() =>
                {
                    LanguageChanged?.Invoke(selectedLanguage);
                });
        }

        private LanguageMeta SetLanguageInternal(string lang, bool invokeLanguageChangedEvent = true)
        {
            // The localized app information is switched before the assemblies, and only when Init
            // created the helper.
            _localizedAppInformationHelper?.SetLocalizedInformationLanguage(lang);
            // A copy is walked, since AddDynamicAssembly may add to the dictionary on the GUI thread
            // while SetLanguage waits for that thread.
            List<AssemblyLanguage> assemblyLanguages;
            lock (_assemblyLanguages)
            {
                // A copy is taken under the lock so the loop below does not hold it while each
                // assembly switches.
                assemblyLanguages = _assemblyLanguages.Values.ToList();
            }
            foreach (var assemblyLanguage in assemblyLanguages)
            {
                assemblyLanguage.SetLanguage(lang);
            }
            if (invokeLanguageChangedEvent)
            {
                // Reports the main assembly's resulting selection, which can differ from lang or
                // be null.
                OnLanguageChanged(SelectedLanguage);
            }

            return SelectedLanguage;
        }

        /// <summary>
        /// Example with culture "de-AT": exact "de-AT" first, then "de", then "en", then "en-US" or
        /// "en-GB". If none of them exists, null is returned. The first two matches are
        /// case-sensitive; the English fallbacks ignore case.
        /// </summary>
        private string GetBestInitialLanguage()
        {
            var currentCulture = CultureInfo.CurrentCulture;
            var langs = Languages;
            // No main assembly means there is no list to choose from.
            if (langs == null || langs.Count <= 0)
            {
                return null;
            }

            var availableLang = langs.Find(p => p.LanguageName == currentCulture.Name);
            if (availableLang == null)
            {
                var langParts = currentCulture.Name.Split('-');
                if (langParts.Length > 0)
                {
                    availableLang = langs.Find(p => p.LanguageName == langParts[0]);
                }
                if (availableLang == null)
                {
                    availableLang = langs.Find(p => p.LanguageName.Equals("en", StringComparison.InvariantCultureIgnoreCase));
                }
                if (availableLang == null)
                {
                    availableLang = langs.Find(p => p.LanguageName.Equals("en-US", StringComparison.InvariantCultureIgnoreCase)
                         || p.LanguageName.Equals("en-GB", StringComparison.InvariantCultureIgnoreCase));
                }
            }

            return availableLang?.LanguageName;
        }
    }
}
