/*
 * Tests OptionsViewModel and UserSettings persistence against the hub server from HubFixture.
 * Verifying a key fills the account fields and the dictionary list from the hub. Save writes the
 * chosen options to the settings file that UserSettings.Load reads back. The style warning follows
 * how the hyphenation style pairs with the defined language. The constructor saves settings with a
 * null key, so each test sets its key on the view model itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace EvviTia.Tests
{
    [Collection("hub")]
    public class OptionsViewModelTests
    {
        private readonly HubFixture hub;

        public OptionsViewModelTests(HubFixture hub)
        {
            this.hub = hub;
            hub.ResetSettings(null);
        }

        [Fact]
        public void VerifyingAKeyShowsTheAccount()
        {
            var options = new OptionsViewModel { ApiKey = "demo-key" };

            // The command here and the direct VerifyApiKey call below must fill the same fields.
            // Dictionaries appear by display name, in the hub's order de-custom, en-custom.
            options.VerifyApiKeyCommand.Execute(null);

            Assert.Equal("Demo User", options.UserName);
            Assert.Equal("Demo Organization", options.Organization);
            Assert.Equal("demo-current", options.BillingPlan);
            Assert.Null(options.AccountError);
            Assert.Equal(new[] { "German custom words", "English custom words" }, options.Dictionaries.Select(d => d.Item));

            options.ApiKey = "unknown-key";
            // GetMe gives null for an unknown key, so verifying it clears UserName and sets
            // AccountError to the cannot-contact-server text.
            options.VerifyApiKey();
            Assert.Null(options.UserName);
            Assert.Equal(AppStrings.CannotContactServer, options.AccountError);
        }

        [Fact]
        public void SaveWritesTheChosenSettings()
        {
            // The add-in gets an application whose active document is German text; the style lists
            // checked below, such as Heading 1 and Emphasis, come from that document.
            new ThisAddIn(new Application { ActiveDocument = new Document("Text", WdLanguageID.wdGerman) });
            // Without a synchronization context the view model reads the document's styles at once.
            var context = SynchronizationContext.Current;
            // The context is cleared only around construction and then restored, so code later on
            // this thread still sees its original context.
            SynchronizationContext.SetSynchronizationContext(null);
            var options = new OptionsViewModel { ApiKey = "demo-key" };
            SynchronizationContext.SetSynchronizationContext(context);
            options.VerifyApiKey();
            // Index 1 is "English custom words", so Save must write its id en-custom to
            // ActiveDictionaries.
            options.Dictionaries[1].Selected = true;
            // A defined language is saved as UseWordLanguage false plus DefinedLanguage "en-GB".
            // The code comes from the display name that GetLanguageName gives for en-GB.
            options.UseDefinedLanguage = true;
            options.SelectedLanguageName = HyphenationLanguageHelper.GetLanguageName("en-GB");
            options.HyphenationStyle = HyphenationStyle.AestheticOnly;
            options.ParagraphStyles.Single(s => s.Item == "Heading 1").Selected = true;
            options.CharacterStyles.Single(s => s.Item == "Emphasis").Selected = true;
            // No UI language is set before this. Choosing UiLanguages[0] must save as "de".
            Assert.Null(options.SelectedUiLanguage);
            options.SelectedUiLanguage = options.UiLanguages[0];
            options.ShowDocQuotaInfo = false;

            options.Save();

            var settings = UserSettings.Load();
            Assert.Equal("demo-key", settings.ApiKey);
            Assert.Equal(new[] { "en-custom" }, settings.ActiveDictionaries);
            Assert.False(settings.UseWordLanguage);
            Assert.Equal("en-GB", settings.DefinedLanguage);
            Assert.Equal(HyphenationStyle.AestheticOnly, settings.HyphenationStyle);
            Assert.Equal(new[] { "Heading 1" }, settings.IgnoredParagraphStyles);
            Assert.Equal(new[] { "Emphasis" }, settings.IgnoredCharacterStyles);
            Assert.Equal("de", settings.UiLanguage);
            Assert.False(settings.ShowDocQuotaInfo);
            // Save keeps the hub URL that ResetSettings wrote with the fixture's port.
            Assert.Equal($"http://127.0.0.1:{hub.Port}/", settings.HubApiBaseUrl);
        }

        [Fact]
        public void AMissingSettingsFileGivesTheDefaults()
        {
            // The settings file is EvviTia/settings.json under XDG_CONFIG_HOME, which HubFixture
            // points at its temporary folder. The constructor's save guarantees the file exists
            // before it is deleted.
            var path = Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "EvviTia", "settings.json");
            Assert.True(File.Exists(path));
            File.Delete(path);

            // With no file, Load gives the defaults: quota info shown and an https hub URL ending
            // in a slash, not the fixture's loopback URL.
            var settings = UserSettings.Load();

            Assert.True(settings.ShowDocQuotaInfo);
            Assert.StartsWith("https://", settings.HubApiBaseUrl);
            Assert.EndsWith("/", settings.HubApiBaseUrl);
        }

        [Fact]
        public void AStyleThatDoesNotSupportTheDefinedLanguageWarns()
        {
            var options = new OptionsViewModel { UseDefinedLanguage = true, DefinedLanguage = "en-GB" };
            Assert.False(options.ShowStyleForLanguageWarning);

            // Austrian style supports only de-DE, de-AT and de-CH, so with en-GB defined the
            // warning turns on, and switching to de-AT turns it off.
            options.HyphenationStyle = HyphenationStyle.Austrian;
            Assert.True(options.ShowStyleForLanguageWarning);

            options.DefinedLanguage = "de-AT";
            Assert.False(options.ShowStyleForLanguageWarning);
        }
    }
}
