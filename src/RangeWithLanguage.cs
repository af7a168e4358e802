/*
 * Pairs a Word range with a language code and writes a hyphenated copy of its text back into the
 * document. Update walks each paragraph of the range, clipped to the range's bounds, keeping one
 * cursor into the hyphenated string across all paragraphs. Paragraphs without embedded objects or
 * mixed formatting have their whole text replaced. Other paragraphs are handled word by word, and
 * words that still can't be replaced are edited one character at a time. Soft hyphens (U+00AD)
 * become U+001F marks in the document, and hyphen characters in the original with no counterpart
 * in the hyphenated text are dropped.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Word;

namespace EvviTia
{
    internal class RangeWithLanguage
    {
        /// <summary>
        /// Word returns this value for a font property that varies across a range, so
        /// CanReplaceText treats it as mixed formatting.
        /// </summary>
        private const int WdUndefined = 9999999;

        public Range Range { get; }

        public string Text => Range.Text;

        /// <summary>
        /// Null when the language isn't one of the mapped Word languages, and "*" for IDs above
        /// 10000.
        /// </summary>
        public string? LanguageCode { get; }

        public bool ContainsLetters => Text.Any(char.IsLetter);

        public RangeWithLanguage(Range range)
          : this(range, HyphenationLanguageHelper.GetLanguageCode(range.LanguageID))
        {
        }

        public RangeWithLanguage(Range range, string languageCode)
        {
            Range = range;
            LanguageCode = languageCode;
        }

        /// <summary>
        /// Returns true only when the range holds no inline shapes, fields, notes, comments,
        /// bookmarks, content controls or revisions, and every checked font property is uniform.
        /// Assigning Range.Text rewrites the range as plain text in a single format, so any of
        /// these would be lost. A false result sends the caller to a finer-grained path.
        /// </summary>
        private static bool CanReplaceText(Range range)
        {
            if (range.InlineShapes.Count > 0)
            {
                return false;
            }
            if (range.Fields.Count > 0)
            {
                return false;
            }
            if (range.Footnotes.Count > 0 || range.Endnotes.Count > 0)
            {
                return false;
            }
            if (range.Comments.Count > 0)
            {
                return false;
            }
            if (range.Bookmarks.Count > 0)
            {
                return false;
            }
            if (range.ContentControls.Count > 0)
            {
                return false;
            }
            if (range.Revisions.Count > 0)
            {
                return false;
            }
            var font = range.Font;
            if (font.Bold == WdUndefined || font.Italic == WdUndefined)
            {
                return false;
            }
            if (font.Size == WdUndefined)
            {
                return false;
            }
            // Word also reports mixed fonts as an empty name.
            if (string.IsNullOrEmpty(font.Name))
            {
                return false;
            }
            if (font.Underline == (WdUnderline)WdUndefined)
            {
                return false;
            }
            if (font.ColorIndex == (WdColorIndex)WdUndefined)
            {
                return false;
            }
            if (font.StrikeThrough == WdUndefined)
            {
                return false;
            }
            if (font.Superscript == WdUndefined || font.Subscript == WdUndefined)
            {
                return false;
            }
            if (font.SmallCaps == WdUndefined || font.AllCaps == WdUndefined)
            {
                return false;
            }
            if (font.Hidden == WdUndefined)
            {
                return false;
            }
            if (font.DoubleStrikeThrough == WdUndefined)
            {
                return false;
            }
            if (font.Spacing == WdUndefined || font.Scaling == WdUndefined)
            {
                return false;
            }
            if (font.Position == WdUndefined)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// hyphenatedText must be this range's text with soft hyphens inserted. index walks it from
        /// 0, and both helpers advance it by ref, so paragraphs must be handled in document order
        /// to keep the cursor aligned. buffer is reused for every paragraph and word.
        /// </summary>
        public void Update(string hyphenatedText, IProgress progress, int previousProgress)
        {
            var index = 0;
            uint updateIndex = 0;
            var buffer = new StringBuilder();
            foreach (var parRange in Range.Paragraphs.Cast<Paragraph>().Select(p => p.Range))
            {
                // Paragraphs may extend past the range at either end. Clipping keeps edits inside
                // Range; for example, a paragraph starting at 100 within a range starting at 120
                // is cut to begin at 120.
                parRange.SetRange(Math.Max(parRange.Start, Range.Start), Math.Min(parRange.End, Range.End));
                // Reports on every 32nd item (updateIndex = 0, 32, 64...). It is shared with the
                // word loop, so the count spans paragraphs and words. Progress is previousProgress
                // plus the character offset into Range.
                if ((updateIndex++ & 31U) == 0U)
                    progress.UpdateStatus(AppStrings.Progress_Hyphenating, previousProgress + parRange.Start - Range.Start, 0d);

                if (CanReplaceText(parRange))
                    UpdateParagraphText(parRange, hyphenatedText, ref index, buffer);
                else
                    UpdateParagraphByWord(parRange, hyphenatedText, ref index, buffer, progress, previousProgress, ref updateIndex);
            }
        }

        /// <summary>
        /// Rebuilds the paragraph in buffer by walking the original and hyphenated text in step,
        /// then writes it back only if the text changed.
        /// </summary>
        private void UpdateParagraphText(Range parRange, string hyphenatedText, ref int hyphenatedIndex, StringBuilder buffer)
        {
            var originalText = parRange.Text;
            var origIndex = 0;
            buffer.Clear();

            while (origIndex < originalText?.Length)
            {
                var c = originalText[origIndex];
                // Precondition: hyphenatedText must have a character at hyphenatedIndex on every
                // step, because the loop checks only the original's length.
                var hyphenatedChar = hyphenatedText[hyphenatedIndex];

                if (c == hyphenatedChar)
                {
                    buffer.Append(c);
                    hyphenatedIndex++;
                    origIndex++;
                }
                else if (char.IsWhiteSpace(hyphenatedChar) && !char.IsWhiteSpace(hyphenatedChar))
                {
                    hyphenatedIndex++;
                }
                else if (IsHyphen(c) && hyphenatedChar == 173)
                {
                    buffer.Append(c);
                    hyphenatedIndex++;
                    origIndex++;
                }
                else if (hyphenatedChar == 173)
                {
                    buffer.Append('\u001F');
                    hyphenatedIndex++;
                }
                else if (IsHyphen(c))
                {
                    origIndex++;
                }
                else
                {
                    buffer.Append(c);
                    origIndex++;
                    hyphenatedIndex++;
                }
            }

            // The buffer is empty only when the paragraph was empty or held nothing but dropped
            // hyphens.
            if (buffer.Length == 0)
            {
                parRange.Delete();
                return;
            }

            if (buffer.ToString() != originalText)
            {
                // The final character, which is the paragraph mark for an unclipped paragraph, is
                // cut from both the range and the buffer, so it isn't rewritten. The text is
                // assigned only if it still differs.
                parRange.End -= 1;
                buffer.Length -= 1;
                if (buffer.ToString() != parRange.Text)
                    parRange.Text = buffer.ToString();
            }
        }

        /// <summary>
        /// Handles paragraphs that can't be replaced whole by visiting each Word word in turn. It
        /// shares the cursor, buffer and progress counter with Update.
        /// </summary>
        private void UpdateParagraphByWord(Range parRange, string hyphenatedText, ref int hyphenatedIndex, StringBuilder buffer, IProgress progress, int previousProgress, ref uint updateIndex)
        {
            foreach (Range wordRange in parRange.Words)
            {
                if ((updateIndex++ & 31U) == 0U)
                    progress.UpdateStatus(AppStrings.Progress_Hyphenating, previousProgress + wordRange.Start - Range.Start, 0d);

                // Words containing fields, or containing no letter such as spaces and punctuation,
                // are left untouched. Only the cursor is moved past their text.
                if (wordRange.Fields.Count > 0)
                {
                    SkipHyphenatedChars(wordRange.Text, hyphenatedText, ref hyphenatedIndex);
                }
                else if (!wordRange.Text.Any<char>(c => char.IsLetter(c)))
                {
                    SkipHyphenatedChars(wordRange.Text, hyphenatedText, ref hyphenatedIndex);
                }
                else
                {
                    // Uses the same alignment as UpdateParagraphText, applied to one word's text.
                    if (CanReplaceText(wordRange))
                    {
                        var originalText = wordRange.Text;
                        int origIndex = 0;
                        buffer.Clear();

                        while (origIndex < originalText?.Length)
                        {
                            var c = originalText[origIndex];
                            var hyphenatedChar = hyphenatedText[hyphenatedIndex];

                            if (c == hyphenatedChar)
                            {
                                buffer.Append(c);
                                hyphenatedIndex++;
                                origIndex++;
                            }
                            else if (char.IsWhiteSpace(hyphenatedChar) && !char.IsWhiteSpace(hyphenatedChar))
                            {
                                hyphenatedIndex++;
                            }
                            else if (IsHyphen(c) && hyphenatedChar == 173)
                            {
                                buffer.Append(c);
                                hyphenatedIndex++;
                                origIndex++;
                            }
                            else if (hyphenatedChar == 173)
                            {
                                buffer.Append('\u001F');
                                hyphenatedIndex++;
                            }
                            else if (IsHyphen(c))
                            {
                                origIndex++;
                            }
                            else
                            {
                                buffer.Append(c);
                                origIndex++;
                                hyphenatedIndex++;
                            }
                        }

                        if (buffer.Length == 0)
                        {
                            wordRange.Delete();
                        }
                        else if (buffer.ToString() != originalText)
                        {
                            // As with paragraphs, the word's final character is cut from the range
                            // and the buffer before assigning.
                            wordRange.End -= 1;
                            buffer.Length -= 1;
                            if (buffer.ToString() != wordRange.Text)
                                wordRange.Text = buffer.ToString();
                        }
                    }
                    else
                    {
                        // Handles words whose text can't be assigned by editing single-character
                        // ranges. lastAcceptedChar holds the previous character's range, after
                        // which a mark can be inserted.
                        Range lastAcceptedChar = null;
                        foreach (Range ch in wordRange.Characters)
                        {
                            var originalChar = ch.Text[0];
                            var hyphenatedChar = hyphenatedText[hyphenatedIndex];

                            if (originalChar == hyphenatedChar)
                            {
                                hyphenatedIndex++;
                            }
                            else if (IsHyphen(originalChar) && hyphenatedChar == 173)
                            {
                                hyphenatedIndex++;
                            }
                            else if (hyphenatedChar == 173)
                            {
                                // The mark goes after the previous character, or before the
                                // current one at the start of the word.
                                if (lastAcceptedChar != null)
                                    lastAcceptedChar.InsertAfter("\u001F");
                                else
                                    ch.InsertBefore("\u001F");
                                // Advances by two to consume both the soft hyphen and the
                                // hyphenated character that pairs with ch, because ch is not
                                // visited again.
                                hyphenatedIndex += 2;
                            }
                            else if (IsHyphen(originalChar))
                            {
                                // An unmatched hyphen is deleted from the document, and the
                                // hyphenated cursor stays where it is.
                                ch.Delete();
                            }

                            lastAcceptedChar = ch;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves hyphenatedIndex past the hyphenated form of originalText without editing the
        /// document, using the same alignment rules. It also stops at the end of hyphenatedText.
        /// For example, "ab" against "a", soft hyphen, "b" advances the cursor by 3.
        /// </summary>
        private static void SkipHyphenatedChars(string originalText, string hyphenatedText, ref int hyphenatedIndex)
        {
            int origIndex = 0;
            while (origIndex < originalText?.Length && hyphenatedIndex < hyphenatedText?.Length)
            {
                var c = originalText[origIndex];
                var hyphenatedChar = hyphenatedText[hyphenatedIndex];

                if (c == hyphenatedChar)
                {
                    hyphenatedIndex++;
                    origIndex++;
                }
                else if (hyphenatedChar == 173)
                {
                    hyphenatedIndex++;
                }
                else if (IsHyphen(c))
                {
                    origIndex++;
                }
                else
                {
                    origIndex++;
                    hyphenatedIndex++;
                }
            }
        }

        /// <summary>
        /// Treats '-', the soft hyphen U+00AD and the inserted U+001F mark all as hyphens.
        /// </summary>
        private static bool IsHyphen(char c)
        {
            return c == '-' || c == 173 || c == '\u001F';
        }
    }
}
