using System.Globalization;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

namespace EvviTia
{
    /// <summary>
    /// The add-in's start: the host creates it with Word's Application and asks it for the ribbon.
    /// </summary>
    public class ThisAddIn
    {
        public ThisAddIn(Word.Application application)
        {
            Application = application;
            Globals.ThisAddIn = this;
        }

        public Word.Application Application { get; }

        public IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            NotificationDialog.OwnerHandleCallback = Ribbon.GetActiveWindowHandle;
            return new Ribbon();
        }

        /// <summary>
        /// The two-letter language of Office's LCID, e.g. "de" for 1031.
        /// </summary>
        public static string ToLanguageCode(MsoLanguageID languageId)
        {
            return CultureInfo.GetCultureInfo((int)languageId).TwoLetterISOLanguageName;
        }
    }

    /// <summary>
    /// Hands the running add-in to the rest of the code.
    /// </summary>
    internal static class Globals
    {
        public static ThisAddIn ThisAddIn { get; internal set; }
    }
}
