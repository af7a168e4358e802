using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Style = Microsoft.Office.Interop.Word.Style;
using WdStyleType = Microsoft.Office.Interop.Word.WdStyleType;

namespace EvviTia
{
    /// <summary>
    /// View model of OptionsDialog and its three tabs. It reads the user settings when created and
    /// writes them back in Save. It uses plain .NET types only, no WPF ones.
    /// </summary>
    public class OptionsViewModel : ViewModelBase
    {
        /// <summary>
        /// The codes behind UiLanguages, by ListItem.Id.
        /// </summary>
        private static readonly string[] UiLanguageCodes = { "de", "en" };

        private readonly string[] _savedActiveDictionaries;
        private HubDictionary[] _hubDictionaries;

        private string _apiKey;
        private string _userName;
        private string _organization;
        private string _billingPlan;
        private string _remainingQuota;
        private string _accountError;
        private bool _hyphenateHeadersAndFooters;
        private bool _useWordLanguage;
        private string _definedLanguage;
        private HyphenationStyle _hyphenationStyle;
        private bool _stylesLoading;
        private string _uiLanguage;
        private bool _preferOfficeLanguage;
        private bool _showDocQuotaInfo;

        public OptionsViewModel()
        {
            var settings = UserSettings.Load();
            _apiKey = settings.ApiKey;
            _savedActiveDictionaries = settings.ActiveDictionaries ?? new string[0];
            _hyphenateHeadersAndFooters = settings.HyphenateHeadersAndFooters;
            _useWordLanguage = settings.UseWordLanguage;
            _definedLanguage = settings.DefinedLanguage;
            _hyphenationStyle = settings.HyphenationStyle;
            _uiLanguage = string.IsNullOrEmpty(settings.UiLanguage) ? null : settings.UiLanguage;
            _preferOfficeLanguage = settings.PreferOfficeLanguage;
            _showDocQuotaInfo = settings.ShowDocQuotaInfo;

            VerifyApiKeyCommand = new RelayCommand(VerifyApiKey);

            LanguageNames = HyphenationLanguageHelper.SupportedLanguages
                .Select(HyphenationLanguageHelper.GetLanguageName)
                .ToArray();

            HyphenationStyles = Enum.GetValues(typeof(HyphenationStyle))
                .Cast<HyphenationStyle>()
                .Select(s => new ListItem { Id = (int)s, Item = GetStyleDescription(s) })
                .ToArray();

            UiLanguages = new[]
            {
                new ListItem { Id = 0, Item = AppStrings.LanguageName_de },
                new ListItem { Id = 1, Item = AppStrings.LanguageName_en }
            };

            // Until the document's styles are read, and when no document is open, the lists hold
            // just the saved names.
            foreach (var name in (settings.IgnoredParagraphStyles ?? new string[0]).Distinct())
                AddStyleItem(ParagraphStyles, name, true, null);
            foreach (var name in (settings.IgnoredCharacterStyles ?? new string[0]).Distinct())
                AddStyleItem(CharacterStyles, name, true, null);

            if (!string.IsNullOrEmpty(_apiKey))
                LoadDictionaries();

            _ = LoadDocumentStylesAsync();
        }

        #region Hub tab

        public string ApiKey
        {
            get => _apiKey;
            set => SetProperty(ref _apiKey, value, nameof(ApiKey));
        }

        /// <summary>
        /// Calls VerifyApiKey.
        /// </summary>
        public ICommand VerifyApiKeyCommand { get; }

        /// <summary>
        /// Null until VerifyApiKey has reached the hub.
        /// </summary>
        public string UserName
        {
            get => _userName;
            private set => SetProperty(ref _userName, value, nameof(UserName));
        }

        public string Organization
        {
            get => _organization;
            private set => SetProperty(ref _organization, value, nameof(Organization));
        }

        public string BillingPlan
        {
            get => _billingPlan;
            private set => SetProperty(ref _billingPlan, value, nameof(BillingPlan));
        }

        /// <summary>
        /// The remaining quota formatted with AppStrings.QuotaFormatString.
        /// </summary>
        public string RemainingQuota
        {
            get => _remainingQuota;
            private set => SetProperty(ref _remainingQuota, value, nameof(RemainingQuota));
        }

        /// <summary>
        /// AppStrings.CannotContactServer after a failed VerifyApiKey, otherwise null.
        /// </summary>
        public string AccountError
        {
            get => _accountError;
            private set
            {
                if (SetProperty(ref _accountError, value, nameof(AccountError)))
                    OnPropertyChanged(nameof(HasAccountError));
            }
        }

        public bool HasAccountError => AccountError != null;

        /// <summary>
        /// The hub's dictionaries; ListItem.Id is the index into the loaded HubDictionary array and
        /// a ticked item is sent with every hyphenation.
        /// </summary>
        public ObservableCollection<ListItem> Dictionaries { get; } = new ObservableCollection<ListItem>();

        /// <summary>
        /// Asks the hub for the account behind ApiKey and fills the account properties, or sets
        /// AccountError when there is no answer; then loads the dictionaries again.
        /// </summary>
        public void VerifyApiKey()
        {
            var me = new HubClient(ApiKey).GetMe();
            if (me == null)
            {
                UserName = null;
                Organization = null;
                BillingPlan = null;
                RemainingQuota = null;
                AccountError = AppStrings.CannotContactServer;
            }
            else
            {
                UserName = me.UserName;
                Organization = me.Organization;
                BillingPlan = me.BillingPlan;
                RemainingQuota = string.Format(AppStrings.QuotaFormatString, me.RemainingQuota);
                AccountError = null;
            }

            if (!string.IsNullOrEmpty(ApiKey))
                LoadDictionaries();
        }

        /// <summary>
        /// Refills Dictionaries from the hub. Ticks made in this dialog are kept; dictionaries not
        /// shown so far are ticked when the settings name them.
        /// </summary>
        private void LoadDictionaries()
        {
            var active = new HashSet<string>(_savedActiveDictionaries);
            if (_hubDictionaries != null)
            {
                foreach (var item in Dictionaries)
                {
                    if (item.Selected)
                        active.Add(_hubDictionaries[item.Id].Id);
                    else
                        active.Remove(_hubDictionaries[item.Id].Id);
                }
            }

            _hubDictionaries = new HubClient(ApiKey).GetDictionaries();

            Dictionaries.Clear();
            if (_hubDictionaries == null)
                return;

            for (int i = 0; i < _hubDictionaries.Length; i++)
            {
                var dictionary = _hubDictionaries[i];
                if (dictionary == null)
                    continue;

                Dictionaries.Add(new ListItem
                {
                    Id = i,
                    Item = dictionary.Name ?? dictionary.Id,
                    Selected = dictionary.Id != null && active.Contains(dictionary.Id)
                });
            }
        }

        #endregion

        #region Text selection tab

        public bool HyphenateHeadersAndFooters
        {
            get => _hyphenateHeadersAndFooters;
            set => SetProperty(ref _hyphenateHeadersAndFooters, value, nameof(HyphenateHeadersAndFooters));
        }

        /// <summary>
        /// True hyphenates each text in the language Word has for it; false uses DefinedLanguage.
        /// </summary>
        public bool UseWordLanguage
        {
            get => _useWordLanguage;
            set
            {
                if (!SetProperty(ref _useWordLanguage, value, nameof(UseWordLanguage)))
                    return;

                OnPropertyChanged(nameof(UseDefinedLanguage));
                OnPropertyChanged(nameof(ShowStyleForLanguageWarning));
            }
        }

        /// <summary>
        /// The opposite of UseWordLanguage, for the second radio button.
        /// </summary>
        public bool UseDefinedLanguage
        {
            get => !UseWordLanguage;
            set => UseWordLanguage = !value;
        }

        /// <summary>
        /// Display names of HyphenationLanguageHelper.SupportedLanguages, in the same order.
        /// </summary>
        public IReadOnlyList<string> LanguageNames { get; }

        /// <summary>
        /// The display name of DefinedLanguage; setting it maps the name back to its code.
        /// </summary>
        public string SelectedLanguageName
        {
            get => HyphenationLanguageHelper.GetLanguageName(DefinedLanguage);
            set
            {
                if (value == null)
                    return;

                var code = HyphenationLanguageHelper.GetLanguageCodeFromName(value);
                if (code != null)
                    DefinedLanguage = code;
            }
        }

        /// <summary>
        /// A code of HyphenationLanguageHelper.SupportedLanguages, e.g. "de-DE".
        /// </summary>
        public string DefinedLanguage
        {
            get => _definedLanguage;
            set
            {
                if (!SetProperty(ref _definedLanguage, value, nameof(DefinedLanguage)))
                    return;

                OnPropertyChanged(nameof(SelectedLanguageName));
                OnPropertyChanged(nameof(ShowStyleForLanguageWarning));
            }
        }

        /// <summary>
        /// One item per HyphenationStyle value: Id is the value as int, Item its description.
        /// </summary>
        public IReadOnlyList<ListItem> HyphenationStyles { get; }

        /// <summary>
        /// The item of HyphenationStyles that belongs to HyphenationStyle.
        /// </summary>
        public ListItem SelectedHyphenationStyle
        {
            get => HyphenationStyles.FirstOrDefault(i => i.Id == (int)HyphenationStyle);
            set
            {
                if (value != null)
                    HyphenationStyle = (HyphenationStyle)value.Id;
            }
        }

        public HyphenationStyle HyphenationStyle
        {
            get => _hyphenationStyle;
            set
            {
                if (!SetProperty(ref _hyphenationStyle, value, nameof(HyphenationStyle)))
                    return;

                OnPropertyChanged(nameof(SelectedHyphenationStyle));
                OnPropertyChanged(nameof(ShowStyleForLanguageWarning));
            }
        }

        /// <summary>
        /// True when a defined language is used and HyphenationStyle does not support it. With
        /// Word's language no language is chosen here, so there is no warning.
        /// </summary>
        public bool ShowStyleForLanguageWarning
        {
            get
            {
                if (UseWordLanguage)
                    return false;

                var languages = HyphenationLanguageHelper.SupportedLanguagesForStyle(HyphenationStyle);
                // Null means the style supports every language.
                return languages != null && !languages.Contains(DefinedLanguage);
            }
        }

        /// <summary>
        /// The paragraph styles (every type but character styles) of the active document; a
        /// ticked item is ignored. A ticked name the document lacks is marked with
        /// SatelliteData = true.
        /// </summary>
        public ObservableCollection<ListItem> ParagraphStyles { get; } = new ObservableCollection<ListItem>();

        /// <summary>
        /// The character styles of the active document; a ticked item is ignored. A ticked name
        /// the document lacks is marked with SatelliteData = true.
        /// </summary>
        public ObservableCollection<ListItem> CharacterStyles { get; } = new ObservableCollection<ListItem>();

        /// <summary>
        /// True while the active document's styles are being read.
        /// </summary>
        public bool StylesLoading
        {
            get => _stylesLoading;
            private set => SetProperty(ref _stylesLoading, value, nameof(StylesLoading));
        }

        private static string GetStyleDescription(HyphenationStyle style)
        {
            return AppStrings.ResourceManager.GetString("HyphenationStyle_" + style, AppStrings.Culture)
                ?? AppStrings.OptionsViewModel_GetDescription_Unknown;
        }

        /// <summary>
        /// Reads the active document's styles into ParagraphStyles and CharacterStyles. Without an
        /// active document the lists keep the saved names.
        /// </summary>
        private async Task LoadDocumentStylesAsync()
        {
            StylesLoading = true;
            try
            {
                // With the dispatcher's context installed (DhsUtils.DispatcherUtils.SetContext)
                // this continues on Word's UI thread after the constructor has returned. Without a
                // context the styles are read at once rather than on a pool thread.
                if (SynchronizationContext.Current != null)
                    await Task.Yield();

                var paragraphStyles = new List<string>();
                var characterStyles = new List<string>();
                if (ReadDocumentStyles(paragraphStyles, characterStyles))
                {
                    MergeStyles(ParagraphStyles, paragraphStyles);
                    MergeStyles(CharacterStyles, characterStyles);
                }
            }
            catch (COMException)
            {
                // Word throws instead of returning null when no document is open; the lists keep
                // the saved names.
            }
            finally
            {
                StylesLoading = false;
            }
        }

        /// <summary>
        /// Splits the active document's style names the way Ribbon.FilterIgnoredStyles does:
        /// character styles, and every other type as paragraph styles. Returns false when there is
        /// no active document.
        /// </summary>
        private static bool ReadDocumentStyles(List<string> paragraphStyles, List<string> characterStyles)
        {
            var styles = Globals.ThisAddIn?.Application?.ActiveDocument?.Styles;
            if (styles == null)
                return false;

            foreach (Style style in styles)
            {
                if (style.Type == WdStyleType.wdStyleTypeCharacter)
                    characterStyles.Add(style.NameLocal);
                else
                    paragraphStyles.Add(style.NameLocal);
            }
            return true;
        }

        /// <summary>
        /// Refills list with the document's names, sorted, keeping the ticks made so far. Ticked
        /// names the document lacks follow at the end, marked with a star.
        /// </summary>
        private static void MergeStyles(ObservableCollection<ListItem> list, List<string> documentNames)
        {
            var ticked = list.Where(i => i.Selected).Select(i => i.Item).ToList();
            var names = documentNames
                .Where(n => n != null)
                .Distinct()
                .OrderBy(n => n, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
            var present = new HashSet<string>(names);

            list.Clear();
            foreach (var name in names)
                AddStyleItem(list, name, ticked.Contains(name), null);
            foreach (var name in ticked.Where(n => !present.Contains(n)))
                AddStyleItem(list, name, true, true);
        }

        private static void AddStyleItem(ObservableCollection<ListItem> list, string name, bool selected, object satelliteData)
        {
            list.Add(new ListItem
            {
                Id = list.Count,
                Item = name,
                Selected = selected,
                SatelliteData = satelliteData
            });
        }

        #endregion

        #region UI tab

        /// <summary>
        /// German (Id 0) and English (Id 1).
        /// </summary>
        public IReadOnlyList<ListItem> UiLanguages { get; }

        /// <summary>
        /// The item of UiLanguages that belongs to UiLanguage; none while UiLanguage is null.
        /// </summary>
        public ListItem SelectedUiLanguage
        {
            get => UiLanguages.FirstOrDefault(i => UiLanguageCodes[i.Id] == UiLanguage);
            set
            {
                if (value != null)
                    UiLanguage = UiLanguageCodes[value.Id];
            }
        }

        /// <summary>
        /// "de" or "en"; null takes Office's language. A change applies on the next start.
        /// </summary>
        public string UiLanguage
        {
            get => _uiLanguage;
            set
            {
                if (SetProperty(ref _uiLanguage, string.IsNullOrEmpty(value) ? null : value, nameof(UiLanguage)))
                    OnPropertyChanged(nameof(SelectedUiLanguage));
            }
        }

        public bool PreferOfficeLanguage
        {
            get => _preferOfficeLanguage;
            set => SetProperty(ref _preferOfficeLanguage, value, nameof(PreferOfficeLanguage));
        }

        public bool ShowDocQuotaInfo
        {
            get => _showDocQuotaInfo;
            set => SetProperty(ref _showDocQuotaInfo, value, nameof(ShowDocQuotaInfo));
        }

        #endregion

        /// <summary>
        /// Writes every option to the user settings. The active dictionaries stay as they were
        /// when the hub's dictionaries could not be loaded.
        /// </summary>
        public void Save()
        {
            var settings = UserSettings.Load();

            settings.ApiKey = ApiKey;
            if (_hubDictionaries != null)
            {
                settings.ActiveDictionaries = Dictionaries
                    .Where(i => i.Selected)
                    .Select(i => _hubDictionaries[i.Id].Id)
                    .Where(id => id != null)
                    .ToArray();
            }

            settings.HyphenateHeadersAndFooters = HyphenateHeadersAndFooters;
            settings.UseWordLanguage = UseWordLanguage;
            settings.DefinedLanguage = DefinedLanguage;
            settings.HyphenationStyle = HyphenationStyle;
            settings.IgnoredParagraphStyles = ParagraphStyles.Where(i => i.Selected).Select(i => i.Item).ToArray();
            settings.IgnoredCharacterStyles = CharacterStyles.Where(i => i.Selected).Select(i => i.Item).ToArray();

            settings.UiLanguage = UiLanguage;
            settings.PreferOfficeLanguage = PreferOfficeLanguage;
            settings.ShowDocQuotaInfo = ShowDocQuotaInfo;

            settings.Save();
        }

        /// <summary>
        /// Sets field and raises PropertyChanged when the value differs; returns whether it did.
        /// </summary>
        private bool SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Command that runs an action and can always execute.
        /// </summary>
        private class RelayCommand : ICommand
        {
            private readonly Action _execute;

            public RelayCommand(Action execute)
            {
                _execute = execute;
            }

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                _execute();
            }
        }
    }
}
