using System;
using System.IO;
using System.Text.Json;

namespace EvviTia
{
    /// <summary>
    /// The user's settings, kept as a JSON file in the user's application-data folder under
    /// EvviTia. A missing file gives the defaults.
    /// </summary>
    public class UserSettings
    {
        private static string FilePath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EvviTia", "settings.json");

        public string ApiKey { get; set; }

        /// <summary>
        /// Ends in '/', as HubClient appends its routes such as "auth/me".
        /// </summary>
        public string HubApiBaseUrl { get; set; } = "https://hub.vendor.example/api/";

        /// <summary>
        /// "de" or "en"; null or empty takes Office's language.
        /// </summary>
        public string UiLanguage { get; set; }

        public bool PreferOfficeLanguage { get; set; }

        public bool HyphenateHeadersAndFooters { get; set; }

        public bool UseWordLanguage { get; set; } = true;

        /// <summary>
        /// A code of HyphenationLanguageHelper.SupportedLanguages, used when UseWordLanguage is off.
        /// </summary>
        public string DefinedLanguage { get; set; } = "de-DE";

        public string[] IgnoredCharacterStyles { get; set; }

        public string[] IgnoredParagraphStyles { get; set; }

        public bool ShowDocQuotaInfo { get; set; } = true;

        /// <summary>
        /// Ids of the hub dictionaries sent with every hyphenation.
        /// </summary>
        public string[] ActiveDictionaries { get; set; }

        public HyphenationStyle HyphenationStyle { get; set; }

        public static UserSettings Load()
        {
            var path = FilePath;
            if (!File.Exists(path))
                return new UserSettings();
            return JsonSerializer.Deserialize<UserSettings>(File.ReadAllText(path)) ?? new UserSettings();
        }

        public void Save()
        {
            var path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
