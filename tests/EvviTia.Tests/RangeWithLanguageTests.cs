using Microsoft.Office.Interop.Word;
using Xunit;

namespace EvviTia.Tests
{
    public class RangeWithLanguageTests
    {
        private static void Update(Document document, string hyphenated)
        {
            // The language is given as de-DE, and the range is always the whole document content.
            new RangeWithLanguage(document.Content, "de-DE").Update(hyphenated, new NoProgress(), 0);
        }

        [Fact]
        public void AnOldOptionalHyphenGoesAndAHardHyphenStays()
        {
            // The old optional hyphens sit in the wrong places (Sil, bent, rennung). Update must
            // drop them, write the new ones, and keep the hard "-" in Haus-Tür.
            var document = new Document("Haus-Tür und Sil\u001Fbent\u001Frennung.", WdLanguageID.wdGerman);

            Update(document, "Haus\u00ADTür und Sil\u00ADben\u00ADtren\u00ADnung.\r");

            Assert.Equal("Haus-Tür und Sil\u001Fben\u001Ftren\u001Fnung.\r", document.Content.Text);
        }

        [Fact]
        public void ARangeAcrossTwoParagraphsChangesOnlyItsOwnText()
        {
            var document = new Document("Erster Absatz mit Silbentrennung.\rZweiter Absatz mit Textfluss.", WdLanguageID.wdGerman);
            // Characters 14 to 48 run from "mit" across the paragraph mark to "Absatz". "Erster
            // Absatz " before them and " mit Textfluss." after them must stay unchanged.
            var range = document.Range(14, 48);
            Assert.Equal("mit Silbentrennung.\rZweiter Absatz", range.Text);

            new RangeWithLanguage(range, "de-DE").Update("mit Sil\u00ADben\u00ADtren\u00ADnung.\rZwei\u00ADter Ab\u00ADsatz", new NoProgress(), 0);

            Assert.Equal("Erster Absatz mit Sil\u001Fben\u001Ftren\u001Fnung.\rZwei\u001Fter Ab\u001Fsatz mit Textfluss.\r", document.Content.Text);
        }

        [Fact]
        public void MixedFormattingGoesWordByWordOrCharacterByCharacterToTheSameText()
        {
            const string text = "Silbentrennung verbessert den Textfluss.\rZweiter Absatz.";
            const string hyphenated = "Sil\u00ADben\u00ADtren\u00ADnung ver\u00ADbes\u00ADsert den Text\u00ADfluss.\rZwei\u00ADter Ab\u00ADsatz.\r";
            var plain = new Document(text, WdLanguageID.wdGerman);
            var formatted = new Document(text, WdLanguageID.wdGerman);
            // A bold word makes the first paragraph go word by word, a half bold word character by character.
            formatted.Range(15, 25).Font.Bold = 1;
            // Characters 15 to 25 are "verbessert", the whole bold word; 30 to 34 cover only
            // "Text" of "Textfluss", the half bold word.
            formatted.Range(30, 34).Font.Bold = 1;

            Update(plain, hyphenated);
            Update(formatted, hyphenated);

            var expected = hyphenated.Replace('\u00AD', '\u001F');
            Assert.Equal(expected, plain.Content.Text);
            Assert.Equal(expected, formatted.Content.Text);
            var start = expected.IndexOf("Text");
            Assert.Equal(1, formatted.Range(start, start + 4).Font.Bold);
            Assert.Equal(0, formatted.Range(start + 5, start + 10).Font.Bold);
        }

        [Fact]
        public void ARangeGetsTheLanguageCodeOfItsWordLanguage()
        {
            var document = new Document("Das ist ein Satz. This is English.", WdLanguageID.wdGerman);
            Assert.Equal("de-DE", new RangeWithLanguage(document.Content).LanguageCode);

            document.Range(18, 34).LanguageID = WdLanguageID.wdEnglishUK;
            // With two Word languages in the range the code is "*". Characters 18 to 34 ("This is
            // English.") alone give en-GB.
            Assert.Equal("*", new RangeWithLanguage(document.Content).LanguageCode);
            Assert.Equal("en-GB", new RangeWithLanguage(document.Range(18, 34)).LanguageCode);

            // This language ID gets no code, so LanguageCode is null, unlike the "*" given for
            // mixed languages.
            document.Range(0, 3).LanguageID = (WdLanguageID)1041;
            Assert.Null(new RangeWithLanguage(document.Range(0, 3)).LanguageCode);
        }
    }
}
