// Stands in for Microsoft Word's object model, which only Word on Windows provides.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// An in-memory document: its main text, whose paragraphs each end in '\r', and one section
    /// whose header and footer hold their own text.
    /// </summary>
    public class Document
    {
        private readonly Story main;

        /// <summary>
        /// Line breaks become paragraph marks, and the text ends in one. Every character takes the
        /// language and the style "Normal".
        /// </summary>
        public Document(string text, WdLanguageID language)
        {
            text = text.Replace("\r\n", "\r").Replace('\n', '\r');
            if (!text.EndsWith("\r"))
                text += "\r";
            main = new Story(this, text, language);
            Sections = new Sections { new Section(this, language) };
            Footnotes = new Notes(this);
            Endnotes = new Notes(this);
            Selection = new Selection(new Range(main, 0, 0));
        }

        public Range Content => new Range(main, 0, main.Length);

        public Range Range(int Start, int End) => new Range(main, Start, End);

        public Styles Styles { get; } = new Styles
        {
            new Style("Normal", WdStyleType.wdStyleTypeParagraph),
            new Style("Heading 1", WdStyleType.wdStyleTypeParagraph),
            new Style("Emphasis", WdStyleType.wdStyleTypeCharacter)
        };

        public Comments Comments { get; } = new Comments();

        public Sections Sections { get; }

        public Notes Footnotes { get; }

        public Notes Endnotes { get; }

        public StoryRanges StoryRanges => new StoryRanges(this);

        public Shapes Shapes { get; } = new Shapes();

        public bool ReadOnly { get; set; }

        public WdProtectionType ProtectionType { get; set; } = WdProtectionType.wdNoProtection;

        internal Selection Selection { get; }
    }

    /// <summary>
    /// The main text, and the footnotes or endnotes once the document has some; any other story
    /// throws COMException, as Word does for a story the document lacks.
    /// </summary>
    public class StoryRanges
    {
        private readonly Document document;

        internal StoryRanges(Document document)
        {
            this.document = document;
        }

        public Range this[WdStoryType Index]
        {
            get
            {
                if (Index == WdStoryType.wdMainTextStory)
                    return document.Content;
                var notes = Index == WdStoryType.wdFootnotesStory ? document.Footnotes
                    : Index == WdStoryType.wdEndnotesStory ? document.Endnotes : null;
                if (notes == null || notes.Count == 0)
                    throw new COMException("The requested member of the collection does not exist.");
                return new Range(notes.story, 0, notes.story.Length);
            }
        }
    }

    /// <summary>
    /// Footnotes or endnotes: empty until a host adds some. Their texts form one story, a
    /// paragraph each.
    /// </summary>
    public class Notes
    {
        private readonly Document document;
        internal Story story;

        internal Notes(Document document)
        {
            this.document = document;
        }

        public int Count { get; private set; }

        public void Add(string text, WdLanguageID language)
        {
            if (story == null)
                story = new Story(document, text + "\r", language);
            else
                story.Replace(story.Length, story.Length, text + "\r", null);
            Count++;
        }
    }

    public class Section
    {
        internal Section(Document document, WdLanguageID language)
        {
            Headers = new HeadersFooters { new HeaderFooter(new Story(document, "\r", language)) };
            Footers = new HeadersFooters { new HeaderFooter(new Story(document, "\r", language)) };
        }

        public HeadersFooters Headers { get; }

        public HeadersFooters Footers { get; }
    }

    public class HeaderFooter
    {
        private readonly Story story;

        internal HeaderFooter(Story story)
        {
            this.story = story;
        }

        public Range Range => new Range(story, 0, story.Length);
    }

    public class Paragraph
    {
        internal Paragraph(Range range)
        {
            Range = range;
        }

        public Range Range { get; }
    }

    public class Style
    {
        public Style(string nameLocal, WdStyleType type)
        {
            NameLocal = nameLocal;
            Type = type;
        }

        public string NameLocal { get; }

        public WdStyleType Type { get; }
    }

    public class Comment
    {
        internal Comment(Range scope, string text)
        {
            Scope = scope;
            Text = text;
        }

        public Range Scope { get; }

        public string Text { get; }
    }

    public class Comments : List<Comment>
    {
        /// <summary>
        /// Records Text on the range.
        /// </summary>
        public Comment Add(Range Range, object Text)
        {
            var comment = new Comment(Range.Duplicate, Text?.ToString());
            Add(comment);
            return comment;
        }
    }

    public class Shape
    {
        public TextFrame TextFrame { get; set; }
    }

    public class TextFrame
    {
        public int HasText { get; set; }

        public Range TextRange { get; set; }
    }

    /// <summary>
    /// Collections read as the ranges stood when they were read.
    /// </summary>
    public class Paragraphs : List<Paragraph> { }

    public class Words : List<Range> { }

    public class Characters : List<Range> { }

    public class Styles : List<Style> { }

    public class Sections : List<Section> { }

    public class HeadersFooters : List<HeaderFooter> { }

    public class Shapes : List<Shape> { }

    /// <summary>
    /// Fields, footnotes, bookmarks and the like, which this stand-in's documents don't hold.
    /// </summary>
    public class NoItems
    {
        public int Count => 0;
    }
}
