// Stands in for Microsoft Word's object model, which only Word on Windows provides.
// The enums keep Word's numeric values.
namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Values are LCIDs. Word gives 9999999 (wdUndefined) for a language mixed across a range.
    /// </summary>
    public enum WdLanguageID
    {
        wdGerman = 1031,
        wdEnglishUS = 1033,
        wdSpanish = 1034,
        wdFrench = 1036,
        wdItalian = 1040,
        wdSwissGerman = 2055,
        wdEnglishUK = 2057,
        wdGermanAustria = 3079
    }

    public enum WdProtectionType
    {
        wdNoProtection = -1,
        wdAllowOnlyReading = 3
    }

    public enum WdStyleType
    {
        wdStyleTypeParagraph = 1,
        wdStyleTypeCharacter = 2
    }

    public enum WdUnits
    {
        wdWord = 2,
        wdParagraph = 4
    }

    public enum WdFindWrap
    {
        wdFindStop = 0
    }

    public enum WdReplace
    {
        wdReplaceAll = 2
    }

    public enum WdStoryType
    {
        wdMainTextStory = 1,
        wdFootnotesStory = 2,
        wdEndnotesStory = 3
    }

    public enum WdUnderline
    {
        wdUnderlineNone = 0
    }

    public enum WdColorIndex
    {
        wdAuto = 0
    }
}
