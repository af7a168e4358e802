// Stands in for Microsoft Word's object model, which only Word on Windows provides.
using System;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Searches forward within its range for Text or for Style; on a hit the range moves to it, as
    /// Word's does.
    /// </summary>
    public class Find
    {
        private readonly Range range;

        internal Find(Range range)
        {
            this.range = range;
        }

        public string Text { get; set; } = "";

        public object Style { get; set; }

        public bool Forward { get; set; } = true;

        public WdFindWrap Wrap { get; set; }

        public Replacement Replacement { get; } = new Replacement();

        public void ClearFormatting()
        {
            Style = null;
        }

        public bool Execute()
        {
            var story = range.story;
            if (Style is Style style)
            {
                for (int i = range.start; i < range.end; i++)
                {
                    if (story.StyleAt(i) != style.NameLocal)
                        continue;
                    int j = i;
                    while (j < range.end && story.StyleAt(j) == style.NameLocal)
                        j++;
                    range.SetRange(i, j);
                    return true;
                }
                return false;
            }
            int hit = IndexOf(Text, range.start);
            if (hit < 0)
                return false;
            range.SetRange(hit, hit + Text.Length);
            return true;
        }

        /// <summary>
        /// Word's long form. Only FindText, ReplaceWith and Replace are read: wdReplaceAll replaces
        /// every match within the range, anything else finds the first one.
        /// </summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            if (FindText is string findText)
                Text = findText;
            if (!(Replace is WdReplace replace && replace == WdReplace.wdReplaceAll))
                return Execute();

            var replaceWith = ReplaceWith as string ?? Replacement.Text ?? "";
            bool found = false;
            int position = range.start;
            int hit;
            while ((hit = IndexOf(Text, position)) >= 0)
            {
                range.story.Replace(hit, hit + Text.Length, replaceWith, null);
                position = hit + replaceWith.Length;
                found = true;
            }
            return found;
        }

        private int IndexOf(string text, int from)
        {
            if (string.IsNullOrEmpty(text) || from + text.Length > range.end)
                return -1;
            int hit = range.story.GetText(from, range.end).IndexOf(text, StringComparison.Ordinal);
            return hit < 0 ? -1 : from + hit;
        }
    }

    public class Replacement
    {
        public string Text { get; set; } = "";

        public void ClearFormatting()
        {
        }
    }
}
