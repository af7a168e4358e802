// Stands in for Microsoft Word's object model, which only Word on Windows provides.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// The text of one story (the main text, a header or a footer) with a language, a bold flag and
    /// a style name per character, and the ranges on it, which move with every edit as Word's do.
    /// </summary>
    internal class Story
    {
        internal const int WdUndefined = 9999999;

        internal struct CharFormat
        {
            public WdLanguageID Language;
            public bool Bold;
            public string Style;
        }

        private readonly StringBuilder text = new StringBuilder();
        private readonly List<CharFormat> formats = new List<CharFormat>();
        private readonly List<WeakReference<Range>> ranges = new List<WeakReference<Range>>();

        internal Story(Document document, string text, WdLanguageID language)
        {
            Document = document;
            this.text.Append(text);
            formats.AddRange(Enumerable.Repeat(new CharFormat { Language = language, Style = "Normal" }, text.Length));
        }

        internal Document Document { get; }

        internal int Length => text.Length;

        internal string GetText(int start, int end) => text.ToString(start, end - start);

        internal string StyleAt(int index) => formats[index].Style;

        internal void Register(Range range) => ranges.Add(new WeakReference<Range>(range));

        /// <summary>
        /// The common value of a property over [start, end), or WdUndefined when it is mixed; an
        /// empty range takes the character at its position.
        /// </summary>
        internal int Common(int start, int end, Func<CharFormat, int> property)
        {
            if (formats.Count == 0)
                return 0;
            if (start == end)
                return property(formats[Math.Min(start, formats.Count - 1)]);
            var first = property(formats[start]);
            for (int i = start + 1; i < end; i++)
            {
                if (property(formats[i]) != first)
                    return WdUndefined;
            }
            return first;
        }

        internal void SetFormat(int start, int end, Func<CharFormat, CharFormat> change)
        {
            for (int i = start; i < end; i++)
                formats[i] = change(formats[i]);
        }

        /// <summary>
        /// Replaces [start, end) with newText. New characters take the format of the first replaced
        /// character, or else of the one before. Every other range moves: one starting at or after an
        /// insertion point moves by its length, one spanning the edit grows or shrinks, and one
        /// ending at the edit keeps its end. The editor is left for the caller to set.
        /// </summary>
        internal void Replace(int start, int end, string newText, Range editor)
        {
            int n = newText.Length;
            int delta = n - (end - start);
            var format = formats.Count == 0 ? new CharFormat { Style = "Normal" }
                : formats[start < end || start == 0 ? Math.Min(start, formats.Count - 1) : start - 1];
            text.Remove(start, end - start).Insert(start, newText);
            formats.RemoveRange(start, end - start);
            formats.InsertRange(start, Enumerable.Repeat(format, n));

            ranges.RemoveAll(w => !w.TryGetTarget(out _));
            foreach (var weak in ranges)
            {
                if (!weak.TryGetTarget(out var r) || r == editor)
                    continue;
                if (start == end)
                {
                    if (r.start >= start)
                    {
                        r.start += n;
                        r.end += n;
                    }
                    else if (r.end > start)
                    {
                        r.end += n;
                    }
                }
                else
                {
                    r.start = Map(r.start, start, end, n, delta);
                    r.end = Map(r.end, start, end, n, delta);
                }
            }
        }

        private static int Map(int x, int start, int end, int n, int delta)
        {
            if (x <= start)
                return x;
            if (x >= end)
                return x + delta;
            return start + Math.Min(x - start, n);
        }

        /// <summary>
        /// The paragraph [start, end) holding position, its mark included.
        /// </summary>
        internal (int start, int end) ParagraphAt(int position)
        {
            int start = position;
            while (start > 0 && text[start - 1] != '\r')
                start--;
            int end = position;
            while (end < text.Length && text[end] != '\r')
                end++;
            return (start, Math.Min(end + 1, text.Length));
        }

        /// <summary>
        /// Word's words of [start, end): a run of letters and digits, a punctuation character or a
        /// run of spaces, each with its trailing spaces; the paragraph mark is a word of its own.
        /// </summary>
        internal IEnumerable<(int start, int end)> WordsIn(int start, int end)
        {
            int i = start;
            while (i < end)
            {
                int j = i + 1;
                char c = text[i];
                if (IsWordChar(c))
                {
                    while (j < end && IsWordChar(text[j]))
                        j++;
                }
                if (c != '\r')
                {
                    while (j < end && text[j] == ' ')
                        j++;
                }
                yield return (i, j);
                i = j;
            }
        }

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '\u001F' || c == '\u00AD';
    }
}
