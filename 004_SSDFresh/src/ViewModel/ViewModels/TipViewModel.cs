/*
 * Backs a tip window: one command opens a fixed web page and closes the window, another only
 * closes it, and two visibility properties choose between a German and an English image from the
 * application's selected language. The constructor subscribes to the application-wide language
 * change event so both image bindings are refreshed whenever the language switches. The window to
 * close arrives as the command parameter.
 */
using System;
using System.Windows;
using System.Windows.Input;
using AbCommons.Commands;
using AbCommons.ViewModels;

namespace SSDFresh.ViewModel.ViewModels
{
    internal class TipViewModel : BaseViewModel
    {
        private RelayCommandGeneric<Window> _tipYesCommand;
        private RelayCommandGeneric<Window> _closeWindowCommand;

        private string tip_Url = "https://go.vendor.example/buy-ssdfresh";

        public TipViewModel()
        {
            // Both properties are raised together because they derive from the same language test
            // and must flip as a pair.
            AbDefault.AbstractApplication.Language.LanguageChanged +=
                language =>
                {
                    InvokePropertyChanged(nameof(GermanImageVisibility));
                    InvokePropertyChanged(nameof(EnglishImageVisibility));
                };
        }

        public ICommand TipYesCommand
        {
            get
            {
                // Created on first access and cached, so every binding gets the same command
                // instance.
                if (_tipYesCommand != null) return _tipYesCommand;
                _tipYesCommand = new RelayCommandGeneric<Window>(window =>
                {
                    AbCommons.Helper.InternetHelper.OpenUrl(tip_Url);
                    // A null window parameter only skips the close; the page is still opened.
                    window?.Close();
                });

                return _tipYesCommand;
            }
        }
        public ICommand CloseWindowCommand
        {
            get
            {
                // Lazily created and cached in the same way as TipYesCommand.
                if (_closeWindowCommand != null) return _closeWindowCommand;
                _closeWindowCommand = new RelayCommandGeneric<Window>(
                    window =>
                    {
                        window?.Close();
                    });

                return _closeWindowCommand;
            }
        }

        public Visibility GermanImageVisibility
        {
            get
            {
                var selectedLanguage = AbDefault.AbstractApplication.Language.SelectedLanguage;

                // Matches "de" and any "de-" region tag regardless of case: "DE-AT" shows the
                // German image, while "en-US", "deu" or a null selected language leave it
                // collapsed.
                if (selectedLanguage != null &&
                    (selectedLanguage.LanguageName.Equals("de", StringComparison.OrdinalIgnoreCase) ||
                     selectedLanguage.LanguageName.StartsWith("de-", StringComparison.OrdinalIgnoreCase)))
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility EnglishImageVisibility
        {
            get
            {
                var selectedLanguage = AbDefault.AbstractApplication.Language.SelectedLanguage;

                // Same test as GermanImageVisibility with the results swapped, so exactly one of
                // the two images is visible.
                if (selectedLanguage != null &&
                    (selectedLanguage.LanguageName.Equals("de", StringComparison.OrdinalIgnoreCase) ||
                     selectedLanguage.LanguageName.StartsWith("de-", StringComparison.OrdinalIgnoreCase)))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }
    }
}
