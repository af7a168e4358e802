// Stands in for Microsoft Word's object model, which only Word on Windows provides.
using System;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// A live span of a story: it moves with every edit made before or inside it, as Word's ranges do.
    /// </summary>
    public class Range
    {
        internal readonly Story story;
        internal int start;
        internal int end;

        internal Range(Story story, int start, int end)
        {
            this.story = story;
            this.start = Math.Max(0, Math.Min(start, story.Length));
            this.end = Math.Max(this.start, Math.Min(end, story.Length));
            story.Register(this);
        }

        public int Start
        {
            get => start;
            set => SetRange(value, Math.Max(value, end));
        }

        public int End
        {
            get => end;
            set => SetRange(Math.Min(start, value), value);
        }

        public Document Document => story.Document;

        /// <summary>
        /// Setting it replaces the range's text, and the range then spans the new text.
        /// </summary>
        public string Text
        {
            get => story.GetText(start, end);
            set
            {
                var newText = value ?? "";
                story.Replace(start, end, newText, this);
                end = start + newText.Length;
            }
        }

        public Range Duplicate => new Range(story, start, end);

        public void SetRange(int Start, int End)
        {
            start = Math.Max(0, Math.Min(Start, story.Length));
            end = Math.Max(start, Math.Min(End, story.Length));
        }

        /// <summary>
        /// Widens the range to whole paragraphs or words; gives the number of characters added.
        /// </summary>
        public int Expand(WdUnits Unit)
        {
            int oldLength = end - start;
            var first = story.ParagraphAt(start);
            var last = story.ParagraphAt(end > start ? end - 1 : end);
            if (Unit == WdUnits.wdParagraph)
            {
                SetRange(first.start, last.end);
            }
            else
            {
                var words = story.WordsIn(first.start, last.end).ToList();
                var from = words.LastOrDefault(w => w.start <= start);
                var to = words.FirstOrDefault(w => w.end >= end && w.end > start);
                SetRange(from.start, Math.Max(to.end, from.end));
            }
            return end - start - oldLength;
        }

        /// <summary>
        /// The whole paragraphs that the range touches, as they stand now.
        /// </summary>
        public Paragraphs Paragraphs
        {
            get
            {
                var result = new Paragraphs();
                int position = start;
                do
                {
                    var p = story.ParagraphAt(position);
                    result.Add(new Paragraph(new Range(story, p.start, p.end)));
                    position = p.end;
                }
                while (position < end && position < story.Length);
                return result;
            }
        }

        public Words Words
        {
            get
            {
                var result = new Words();
                result.AddRange(story.WordsIn(start, end).Select(w => new Range(story, w.start, w.end)));
                return result;
            }
        }

        public Characters Characters
        {
            get
            {
                var result = new Characters();
                result.AddRange(Enumerable.Range(start, end - start).Select(i => new Range(story, i, i + 1)));
                return result;
            }
        }

        /// <summary>
        /// The common language, or 9999999 when it is mixed.
        /// </summary>
        public WdLanguageID LanguageID
        {
            get => (WdLanguageID)story.Common(start, end, f => (int)f.Language);
            set => story.SetFormat(start, end, f => { f.Language = value; return f; });
        }

        public Font Font => new Font(this);

        /// <summary>
        /// Applies a Style, or a style name, to the range's characters.
        /// </summary>
        public object Style
        {
            set
            {
                var name = value is Style s ? s.NameLocal : value.ToString();
                story.SetFormat(start, end, f => { f.Style = name; return f; });
            }
        }

        public NoItems InlineShapes { get; } = new NoItems();

        public NoItems Fields { get; } = new NoItems();

        public NoItems Footnotes { get; } = new NoItems();

        public NoItems Endnotes { get; } = new NoItems();

        public NoItems Bookmarks { get; } = new NoItems();

        public NoItems ContentControls { get; } = new NoItems();

        public NoItems Revisions { get; } = new NoItems();

        /// <summary>
        /// The document's comments on ranges that overlap this one.
        /// </summary>
        public Comments Comments
        {
            get
            {
                var result = new Comments();
                result.AddRange(Document.Comments.Where(c => c.Scope.story == story && c.Scope.start < end && c.Scope.end > start));
                return result;
            }
        }

        public int Delete()
        {
            int length = end - start;
            Text = "";
            return length;
        }

        public void InsertBefore(string Text)
        {
            story.Replace(start, start, Text, this);
            end += Text.Length;
        }

        public void InsertAfter(string Text)
        {
            story.Replace(end, end, Text, this);
            end += Text.Length;
        }

        public Find Find => new Find(this);
    }

    /// <summary>
    /// The font of a range. Only Bold varies in this stand-in; the rest is the same for every
    /// character.
    /// </summary>
    public class Font
    {
        private readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        /// <summary>
        /// 1 or 0, or 9999999 when mixed.
        /// </summary>
        public int Bold
        {
            get => range.story.Common(range.start, range.end, f => f.Bold ? 1 : 0);
            set => range.story.SetFormat(range.start, range.end, f => { f.Bold = value != 0; return f; });
        }

        public int Italic => 0;

        public float Size => 11;

        public string Name => "Calibri";

        public WdUnderline Underline => WdUnderline.wdUnderlineNone;

        public WdColorIndex ColorIndex => WdColorIndex.wdAuto;

        public int StrikeThrough => 0;

        public int Superscript => 0;

        public int Subscript => 0;

        public int SmallCaps => 0;

        public int AllCaps => 0;

        public int Hidden => 0;

        public int DoubleStrikeThrough => 0;

        public float Spacing => 0;

        public int Scaling => 100;

        public int Position => 0;
    }
}
