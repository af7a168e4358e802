/*
 * Runs whole-document hyphenation through HubClient and RangeWithLanguage against the hub server
 * from HubFixture. It checks the text written back into the Word document, a dictionary's breaks,
 * and the exception for a rejected request. The helper reads the API key from the saved settings,
 * so each test's ResetSettings call decides which key and dictionaries apply.
 */
using System.Net;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace EvviTia.Tests
{
    [Collection("hub")]
    public class HyphenationTests
    {
        private readonly HubFixture hub;

        public HyphenationTests(HubFixture hub)
        {
            this.hub = hub;
            hub.ResetSettings();
        }

        private static string HyphenateDocument(Document document, string language)
        {
            var range = new RangeWithLanguage(document.Content);
            var hyphenated = new HubClient(UserSettings.Load().ApiKey).Hyphenate(range.Text, language);
            range.Update(hyphenated, new NoProgress(), 0);
            return hyphenated;
        }

        [Fact]
        public void HyphenatingADocumentWritesWordsOptionalHyphens()
        {
            const string text = "Silbentrennung verbessert den Textfluss.\rDie Donaudampfschifffahrt beginnt um 8 Uhr!\r";
            var document = new Document(text, WdLanguageID.wdGerman);

            var hyphenated = HyphenateDocument(document, "de-DE");

            Assert.Contains("\u00AD", hyphenated);
            Assert.Equal(hyphenated.Replace('\u00AD', '\u001F'), document.Content.Text);
            Assert.Equal(text, document.Content.Text.Replace("\u001F", ""));
        }

        [Fact]
        public void ADictionaryWordBreaksAsTheDictionarySays()
        {
            var settings = hub.ResetSettings();
            // The dictionary choice is saved before hyphenating, and the test expects it to decide
            // how "Urinstinkt" breaks: Ur, in, stinkt.
            settings.ActiveDictionaries = new[] { "de-custom" };
            settings.Save();
            var document = new Document("Der Urinstinkt bleibt.", WdLanguageID.wdGerman);

            HyphenateDocument(document, "de-DE");

            Assert.Contains("Ur\u001Fin\u001Fstinkt", document.Content.Text);
        }

        [Fact]
        public void AFailedRequestThrowsWithTheHubsStatusCode()
        {
            // The hub answers this key and this text with 402 Payment Required. Hyphenate must
            // raise HyphenationException carrying that status and a non-empty reason phrase.
            hub.ResetSettings("tiny-key");

            var ex = Assert.Throws<HyphenationException>(() => new HubClient("tiny-key").Hyphenate("Ein Text, der die zehn Zeichen übersteigt.", "de-DE"));

            Assert.Equal(HttpStatusCode.PaymentRequired, ex.StatusCode);
            Assert.False(string.IsNullOrEmpty(ex.ReasonPhrase));
        }
    }
}
