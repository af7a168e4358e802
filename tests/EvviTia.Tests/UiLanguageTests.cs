/*
 * Tests the UI-language helpers. DhsUtils.LanguageSetter.Init chooses the culture for AppStrings,
 * and ThisAddIn.ToLanguageCode turns Office language IDs into two-letter codes.
 * HyphenationLanguageHelper maps codes, display names and hyphenation styles. Tests that change
 * the thread's UI culture or AppStrings.Culture restore both in finally. Membership in the hub
 * collection keeps these tests from running in parallel with the other classes of that collection.
 */
using System.Globalization;
using System.Threading;
using Microsoft.Office.Core;
using Xunit;

namespace EvviTia.Tests
{
    [Collection("hub")]
    public class UiLanguageTests
    {
        [Fact]
        public void LanguageSetterTakesOfficesLanguageWhenPreferredOrNoneChosenElseTheUsers()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // Going by the results, the arguments are Office's language, the user's choice,
                // and whether Office's language wins. True gives German, false gives the user's
                // English, and no user choice falls back to German and sets the thread culture.
                DhsUtils.LanguageSetter.Init("de", "en", true);
                Assert.Equal("Abbrechen", AppStrings.Cancel);

                DhsUtils.LanguageSetter.Init("de", "en", false);
                Assert.Equal("Cancel", AppStrings.Cancel);

                DhsUtils.LanguageSetter.Init("de", null, false);
                Assert.Equal("Abbrechen", AppStrings.Cancel);
                Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                // With Culture back at null, AppStrings lookups follow the thread's UI culture
                // again.
                AppStrings.Culture = null;
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void ToLanguageCodeGivesTheTwoLetterLanguageOfOfficesLcid()
        {
            Assert.Equal("de", ThisAddIn.ToLanguageCode(MsoLanguageID.msoLanguageIDGerman));
            Assert.Equal("en", ThisAddIn.ToLanguageCode(MsoLanguageID.msoLanguageIDEnglishUS));
        }

        [Fact]
        public void LanguageNamesAndCodesGoBothWays()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // Names are produced in English, so the code-to-name-to-code round trip is checked
                // in one fixed culture.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en");
                foreach (var code in HyphenationLanguageHelper.SupportedLanguages)
                    Assert.Equal(code, HyphenationLanguageHelper.GetLanguageCodeFromName(HyphenationLanguageHelper.GetLanguageName(code)));
                // An unknown code and an unknown name both give null instead of throwing.
                Assert.Null(HyphenationLanguageHelper.GetLanguageName("xx"));
                Assert.Null(HyphenationLanguageHelper.GetLanguageCodeFromName("Klingon"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void OnlyTheGermanStylesNarrowTheLanguages()
        {
            // The Austrian style narrows the languages to the three German variants in this order,
            // while All gives null, meaning no narrowing.
            Assert.Equal(new[] { "de-DE", "de-AT", "de-CH" }, HyphenationLanguageHelper.SupportedLanguagesForStyle(HyphenationStyle.Austrian));
            Assert.Null(HyphenationLanguageHelper.SupportedLanguagesForStyle(HyphenationStyle.All));
        }
    }
}
