/*
 * Maps between Word language IDs, short language codes and localized display names for the
 * languages hyphenation supports. Display names come from resource strings keyed by
 * "LanguageName_" plus the code. The reverse lookup scans the supported list for a code whose name
 * matches.
 */
using System.Linq;
using Microsoft.Office.Interop.Word;

namespace EvviTia
{
    internal class HyphenationLanguageHelper
    {
        internal static readonly string[] SupportedLanguages = new[] { "de-DE", "de-AT", "de-CH", "en", "en-GB", "en-US", "fr", "it", "es" };

        internal static string GetLanguageName(string langCode)
        {
            return AppStrings.ResourceManager.GetString("LanguageName_" + langCode);
        }

        internal static string GetLanguageCodeFromName(string langName)
        {
            // The comparison is exact and ordinal. Returns null when no supported code's resource
            // name equals langName, or when langName is null and every code has a name.
            return SupportedLanguages.FirstOrDefault(l => GetLanguageName(l) == langName);
        }

        internal static string[] SupportedLanguagesForStyle(HyphenationStyle style)
        {
            // Only these two styles restrict the language set. Every other style returns null.
            if (style == HyphenationStyle.Austrian || style == HyphenationStyle.GermanReformed)
            {
                return new[] { "de-DE", "de-AT", "de-CH" };
            }
            return null;
        }

        internal static string? GetLanguageCode(WdLanguageID languageID)
        {
            // Any ID above 10000 yields the wildcard "*". An unlisted ID at or below it yields
            // null.
            if (languageID > (WdLanguageID)10000)
            {
                return "*";
            }
            return languageID switch
            {
                WdLanguageID.wdGerman => "de-DE",
                WdLanguageID.wdGermanAustria => "de-AT",
                WdLanguageID.wdSwissGerman => "de-CH",
                WdLanguageID.wdEnglishUS => "en-US",
                WdLanguageID.wdEnglishUK => "en-GB",
                WdLanguageID.wdFrench => "fr",
                WdLanguageID.wdItalian => "it",
                WdLanguageID.wdSpanish => "es",
                _ => null,
            };
        }
    }
}
