/*
 * Word ribbon extension that loads its UI definition from an embedded XML resource, answers the
 * ribbon's label, tip, image and enabled callbacks from resource strings, and runs hyphenation and
 * hyphen removal on the active document. Ribbon_Load stores the ribbon object, sets up the
 * language and dispatcher context, and starts a 500 ms timer that invalidates the ribbon whenever
 * the document becomes editable or stops being editable. Hyphenation first gathers Word ranges
 * through a chain of lazy iterators: it collects stories or selected paragraphs, cuts out ignored
 * styles and splits by language. It then materialises them behind a progress window, checks their
 * length against the server quota and sends each range to the hub client's Hyphenate call inside
 * one undo record. Removal collects the same ranges and deletes optional hyphens with Word's Find
 * and Replace. _contextSelection is shared state: the selection handlers write it and the label
 * and supertip callbacks read it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml;
using EvviTia.Properties;
using log4net;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using stdole;
using Word = Microsoft.Office.Interop.Word;
using Application = Microsoft.Office.Interop.Word.Application;
using Style = Microsoft.Office.Interop.Word.Style;
using MessageBox = System.Windows.MessageBox;
using Timer = System.Windows.Forms.Timer;

namespace EvviTia
{
    [ComVisible(true)]
    public partial class Ribbon : IRibbonExtensibility
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(Ribbon));
        private IRibbonUI _ribbon;
        private System.Windows.Application _app;
        /// <summary>
        /// Windows Forms timer, so its Tick runs on the thread that created it, which is the thread
        /// calling Ribbon_Load.
        /// </summary>
        private Timer _selectionTmr;
        /// <summary>
        /// True while reading Application.Selection throws a COMException; lets the timer
        /// invalidate the ribbon only on the transition into and out of that state.
        /// </summary>
        private bool _inProtectedDocument;
        /// <summary>
        /// Last selection reported by HandleSelectionChanged or HandleContextOpen; GetLabel and
        /// GetSupertip read it to pick the Current, SelectedSingle or SelectedMult wording.
        /// </summary>
        private Microsoft.Office.Interop.Word.Selection _contextSelection = null;
        /// <summary>
        /// Set while a tick is running so an overlapping tick returns at once instead of doing the
        /// COM work twice.
        /// </summary>
        private bool _tmrBusy;
        /// <summary>
        /// Selection length in characters (End minus Start) from which the main buttons work on the
        /// selected paragraphs instead of the whole document.
        /// </summary>
        private const int MinSelectionLengthToUse = 350;
        /// <summary>
        /// Editability seen on the previous tick; starts true so the first tick that finds a
        /// non-editable document invalidates the ribbon.
        /// </summary>
        private bool _lastCanEdit = true;

        public Ribbon()
        {
        }

        #region IRibbonExtensibility Member

        /// <summary>
        /// The embedded XML is parsed and written out again, so a resource that is not well-formed
        /// XML throws here at LoadXml.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            string ribbonXml = GetResourceText("EvviTia.Ribbon.xml");

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(ribbonXml);
            return doc.OuterXml;
        }

        #endregion

        #region Ribbon Callbacks

        /// <summary>
        /// Stores the ribbon object that every later Invalidate and InvalidateControl call goes
        /// through, so the timer and the selection handlers depend on this having run.
        /// </summary>
        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            var us = UserSettings.Load();
            // The UI language is set from Word's own language, the language chosen in the user
            // settings and whether the Office language is preferred.
            DhsUtils.LanguageSetter.Init(ThisAddIn.ToLanguageCode(Globals.ThisAddIn.Application.Language), us.UiLanguage, us.PreferOfficeLanguage);

            this._ribbon = ribbonUI;
            // Dispatcher.CurrentDispatcher belongs to the calling thread, so the context handed on
            // is the ribbon's thread.
            DhsUtils.DispatcherUtils.SetContext(Dispatcher.CurrentDispatcher);

            InitFixes();
            InitSelectionChangeHandler();
            InitSelectionListener();
        }

        /// <summary>
        /// Manual, FAQ, about and options buttons stay usable in any document; every other control
        /// follows CanEditDocument, and the ribbon asks again after each Invalidate.
        /// </summary>
        public bool GetEnabled(IRibbonControl control)
        {
            string id = control.Id;
            if (id == "btnManual" || id == "btnFaq" || id == "btnAbout" || id == "btnOptions")
            {
                return true;
            }

            return this.CanEditDocument;
        }

        /// <summary>
        /// False when no document is open, when it is read-only or when it has any protection type;
        /// the timer polls this to decide when GetEnabled must run again.
        /// </summary>
        public bool CanEditDocument
        {
            get
            {
                Word.Document doc;
                try
                {
                    doc = Globals.ThisAddIn?.Application?.ActiveDocument;
                }
                catch (COMException)
                {
                    // Word throws instead of returning null when no document is open.
                    return false;
                }
                if (doc == null)
                    return false;
                if (doc.ReadOnly || doc.ProtectionType != WdProtectionType.wdNoProtection)
                    return false;

                return true;
            }
        }

        public bool GetVisible(IRibbonControl control)
        {
            return true;
        }

        public string GetLabel(IRibbonControl control)
        {
            return GetLabel(control.Id);
        }

        /// <summary>
        /// Removes the __btn and __mnu markers so a button and its menu twin share one resource
        /// key, e.g. btnCurrentParagraph__mnu becomes btnCurrentParagraph. The two paragraph
        /// buttons get one of three keys: an empty or unknown selection gives
        /// RibbonLabel_btnCurrentParagraph_Current, a selection over several paragraphs gives the
        /// _SelectedMult key, anything else the _SelectedSingle key.
        /// </summary>
        private string GetLabel(string id)
        {
            id = id.Replace("__btn", "").Replace("__mnu", "");
            if (id == "btnCurrentParagraph" || id == "btnRemoveCurrentParagraph")
            {
                if (_contextSelection == null || _contextSelection.Start == _contextSelection.End)
                    return GetAppString("RibbonLabel_" + id + "_Current")!;
                if (_contextSelection.Range.Paragraphs.Count > 1)
                    return GetAppString("RibbonLabel_" + id + "_SelectedMult")!;
                return GetAppString("RibbonLabel_" + id + "_SelectedSingle")!;
            }
            return GetAppString("RibbonLabel_" + id)!;
        }

        /// <summary>
        /// Uses the same marker stripping as GetLabel, but the tip does not depend on the
        /// selection.
        /// </summary>
        public string GetScreentip(IRibbonControl control)
        {
            string id = control.Id;
            id = id.Replace("__btn", "").Replace("__mnu", "");
            return GetAppString("RibbonTip_" + id)!;
        }

        public string GetSupertip(IRibbonControl control)
        {
            return GetSupertip(control.Id);
        }

        /// <summary>
        /// Picks the RibbonDetail_ key by the same three selection cases as GetLabel.
        /// </summary>
        private string GetSupertip(string id)
        {
            id = id.Replace("__btn", "").Replace("__mnu", "");
            if (id == "btnCurrentParagraph" || id == "btnRemoveCurrentParagraph")
            {
                if (_contextSelection == null || _contextSelection.Start == _contextSelection.End)
                    return GetAppString("RibbonDetail_" + id + "_Current");
                if (_contextSelection.Range.Paragraphs.Count > 1)
                    return GetAppString("RibbonDetail_" + id + "_SelectedMult")!;
                return GetAppString("RibbonDetail_" + id + "_SelectedSingle")!;
            }
            return GetAppString("RibbonDetail_" + id);
        }

        /// <summary>
        /// Strings come from the AppStrings culture; ResourceManager.GetString gives null for a key
        /// it does not have.
        /// </summary>
        private static string GetAppString(string key)
        {
            return AppStrings.ResourceManager.GetString(key, AppStrings.Culture)!;
        }

        /// <summary>
        /// Maps image ids to embedded bitmaps converted to the COM picture type the ribbon works
        /// with; an unknown id gives null.
        /// </summary>
        public IPictureDisp LoadImage(string id)
        {
            switch (id)
            {
                case "Hyphenate": return PictureConverter.ImageToPictureDisp(Resources.start_hyphenation);
                case "Remove": return PictureConverter.ImageToPictureDisp(Resources.radierer);
                case "Manual": return PictureConverter.ImageToPictureDisp(Resources.manual);
                case "Options": return PictureConverter.ImageToPictureDisp(Resources.settings);
                case "FAQ": return PictureConverter.ImageToPictureDisp(Resources.faq);
                case "About": return PictureConverter.ImageToPictureDisp(Resources.about);
                default: return null;
            }
        }

        /// <summary>
        /// Compares manifest resource names case-insensitively and returns the whole text of the
        /// first match, or null when no resource has that name.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            var asm = System.Reflection.Assembly.GetExecutingAssembly();
            var resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (System.IO.StreamReader resourceReader = new System.IO.StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Derives from AxHost only to reach its protected static picture conversion helpers; the
        /// constructor is private and the class never calls it, so no instance is created.
        /// </summary>
        private class PictureConverter : AxHost
        {
            private PictureConverter() : base(string.Empty)
            {
            }

            public static IPictureDisp ImageToPictureDisp(System.Drawing.Image image)
            {
                return (IPictureDisp)GetIPictureDispFromPicture(image);
            }

            public static IPictureDisp IconToPictureDisp(System.Drawing.Icon icon)
            {
                return ImageToPictureDisp(icon.ToBitmap());
            }

            public static System.Drawing.Image PictureDispToImage(IPictureDisp picture)
            {
                return GetPictureFromIPicture(picture);
            }
        }
        #endregion

        #region Runtime Fix for Windows
        /// <summary>
        /// When no WPF Application object exists, one is created for the WPF dialogs used here;
        /// OnExplicitShutdown keeps it running after those windows close, and the field holds the
        /// reference.
        /// </summary>
        private void InitFixes()
        {
            // patch for missing WPF application object
            if (System.Windows.Application.Current == null)
            {
                _app = new System.Windows.Application()
                {
                    ShutdownMode = ShutdownMode.OnExplicitShutdown
                };
            }
        }
        #endregion
        #region Selection Change 

        /// <summary>
        /// Creates a timer that checks every 500 ms whether the selection is accessible
        /// and whether the active document can be edited, and refreshes the ribbon if that changed.
        /// </summary>
        private void InitSelectionChangeHandler()
        {
            _selectionTmr = new Timer();
            _selectionTmr.Interval = 500; // in ms
            _selectionTmr.Tick += SelectionTmr_Tick;
            _selectionTmr.Start();
        }

        /// <summary>
        /// Each tick checks whether the selection can be read and whether the document can be
        /// edited, and invalidates the whole ribbon only when one of these changed since the last
        /// tick.
        /// </summary>
        private void SelectionTmr_Tick(object sender, EventArgs e)
        {
            // Checks and sets the busy flag in one step; a tick that finds it already set does
            // nothing.
            lock (_selectionTmr)
            {
                if (_tmrBusy)
                    return;
                _tmrBusy = true;
            }

            try
            {
                Microsoft.Office.Interop.Word.Selection selection;

                try
                {
                    // A COMException here is treated as being inside a protected document.
                    selection = Globals.ThisAddIn.Application.Selection;
                }
                catch (COMException)
                {
                    // Invalidates only on entering this state, not on every tick, and records the
                    // document as not editable so the next editable result counts as a change.
                    if (!_inProtectedDocument)
                    {
                        _inProtectedDocument = true;
                        _lastCanEdit = false;
                        _ribbon.Invalidate();
                    }
                    return;
                }

                // The selection is readable again, so the ribbon is refreshed once to have the
                // controls queried again.
                if (_inProtectedDocument)
                {
                    _inProtectedDocument = false;
                    _ribbon.Invalidate();
                }

                var canEdit = this.CanEditDocument;
                // The ribbon is invalidated only when editability flips, e.g. when the active
                // document becomes read-only, so GetEnabled runs again without a redraw every 500
                // ms.
                if (canEdit != _lastCanEdit)
                {
                    _lastCanEdit = canEdit;
                    _ribbon.Invalidate();
                }
            }
            catch
            {
                // ignores errors in this context
            }
            finally
            {
                _tmrBusy = false;
            }
        }

        /// <summary>
        /// Reads the current selection again and refreshes the selection-dependent labels; a
        /// COMException while reading it is ignored.
        /// </summary>
        private void HandleDocumentChanged()
        {
            try
            {
                HandleSelectionChanged(Globals.ThisAddIn.Application.Selection);
            }
            catch (COMException)
            {
                // ignore
            }
        }

        /// <summary>
        /// Only the two paragraph buttons are invalidated because only their label and supertip
        /// depend on _contextSelection.
        /// </summary>
        private void HandleSelectionChanged(Microsoft.Office.Interop.Word.Selection selection)
        {
            _contextSelection = selection;
            _ribbon.InvalidateControl("btnCurrentParagraph");
            _ribbon.InvalidateControl("btnRemoveCurrentParagraph");
        }

        /// <summary>
        /// Same effect as HandleSelectionChanged; Cancel is never set.
        /// </summary>
        private void HandleContextOpen(Microsoft.Office.Interop.Word.Selection selection, ref bool Cancel)
        {
            _contextSelection = selection;
            _ribbon.InvalidateControl("btnCurrentParagraph");
            _ribbon.InvalidateControl("btnRemoveCurrentParagraph");
        }

        #endregion

        #region methods
        /// <summary>
        /// Returns the window handle used as owner for dialogs and progress windows. It falls back
        /// to the process main window when the add-in or application is missing, when the version
        /// string compares below "15", when there is no active window or on any exception;
        /// otherwise the active window's Hwnd is wrapped in an IntPtr.
        /// </summary>
        internal static IntPtr GetActiveWindowHandle()
        {
            try
            {
                Application app = Globals.ThisAddIn?.Application;
                if (app == null)
                {
                    return Process.GetCurrentProcess().MainWindowHandle;
                }
                if (app.Version.CompareTo("15") < 0) //15 == Word 2013
                {
                    return Process.GetCurrentProcess().MainWindowHandle;
                }
                Word.Window window = app?.ActiveWindow;
                return window == null ? Process.GetCurrentProcess().MainWindowHandle : new(window.Hwnd);
            }
            catch
            {
                // nothing
            }
            return Process.GetCurrentProcess().MainWindowHandle;
        }
        #endregion
        /// <summary>
        /// Exposes the stored ribbon object; it stays null until Ribbon_Load has run.
        /// </summary>
        public IRibbonUI RibbonUI => this._ribbon;
        #region event handlers

        /// <summary>
        /// Example: a 200-character selection is below 350, so the whole document is hyphenated,
        /// while 350 characters or more limit the run to the selected paragraphs. A bare cursor
        /// gives a length of 0 and the whole document.
        /// </summary>
        public void btnHyphenation_Click(IRibbonControl control)
        {
            var sel = Globals.ThisAddIn.Application.Selection;
            var startMode = SelectionMode.All;
            if (sel != null && sel.Range != null)
            {
                if (sel.Range.End - sel.Range.Start >= MinSelectionLengthToUse)
                    startMode = SelectionMode.SelectedParagraphs;
            }
            RunHyphenation(startMode);
        }

        /// <summary>
        /// Chooses between selected paragraphs and the whole document by the same 350-character
        /// rule as btnHyphenation_Click.
        /// </summary>
        public void btnRemove_Click(IRibbonControl control)
        {
            var sel = Globals.ThisAddIn.Application.Selection;
            var startMode = SelectionMode.All;
            if (sel != null && sel.Range != null)
            {
                if (sel.Range.End - sel.Range.Start >= MinSelectionLengthToUse)
                    startMode = SelectionMode.SelectedParagraphs;
            }
            RemoveHyphens(startMode);
        }

        public void btnCurrentParagraph_Click(IRibbonControl control) => RunHyphenation(SelectionMode.SelectedParagraphs);

        public void btnWholeDocument_Click(IRibbonControl control) => RunHyphenation(SelectionMode.All);
        
        /// <summary>
        /// Runs in two phases, each with its own progress window and both sharing one cancellation
        /// source: first it builds the list of ranges, then it hyphenates them. The document is
        /// left unchanged if the server cannot be reached, the quota is too small or the user
        /// declines the whole-document dialog.
        /// </summary>
        private void RunHyphenation(SelectionMode mode)
        {
            Document doc = Globals.ThisAddIn.Application.ActiveDocument;

            if (doc == null)
                return;

            // Account data is fetched first; its RemainingQuota is the limit checked once the text
            // has been collected.
            var me = new HubClient(UserSettings.Load().ApiKey).GetMe();
            if (me == null)
            {
                MessageBox.Show(AppStrings.CannotContactServer, AppStrings.ServerError, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var progressCancelSource = new CancellationTokenSource();
            var us = UserSettings.Load();

            // Counts the steps of the collecting phase: one for gathering, one more for the
            // language split and one more for style filtering, e.g. 3 when both options are on.
            int stepCount = 1;
            if (us.UseWordLanguage)
                stepCount++;
            if ((us.IgnoredCharacterStyles?.Any()??false) || (us.IgnoredParagraphStyles?.Any()??false))
                stepCount++;

            IEnumerable<RangeWithLanguage> rangesEnumerable = null;
            List<RangeWithLanguage> ranges;
            var progress = Progress.CreateProgress(GetActiveWindowHandle(), progressCancelSource, stepCount);
            try
            {
                progress.Show();
                progress.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);

                // Each stage only wraps the previous lazy sequence; no Word range is touched until
                // the chain is enumerated below.
                rangesEnumerable = GetRangesForHyphenation(doc, mode, progress);

                if ((us.IgnoredCharacterStyles?.Any() ?? false) || (us.IgnoredParagraphStyles?.Any() ?? false))
                    rangesEnumerable = FilterIgnoredStyles(rangesEnumerable, us.IgnoredCharacterStyles, us.IgnoredParagraphStyles, progress);

                if (us.UseWordLanguage)
                    rangesEnumerable = SplitRangesByLanguage(rangesEnumerable, progress);

                // ToList runs the whole chain here while the progress window is shown; the list is
                // then used twice, for the character sum and for the hyphenation loop, so the
                // chain runs only once.
                ranges = rangesEnumerable.Where(r => r.ContainsLetters).ToList();

            }
            finally
            {
                progress.Done();
            }

            var hubClient = new HubClient(us.ApiKey);

            // The quota is counted in characters: 12,000 characters against 10,000 remaining gives
            // 120 > 100, so a warning is shown and nothing is hyphenated. With a remaining quota
            // of 0, any text gives infinity and is stopped as well.
            var toHyphenateChars = ranges.Sum(r => r.Text.Length);
            if (((double)100 * toHyphenateChars / me.RemainingQuota) > 100)
            {
                MessageBox.Show(string.Format(AppStrings.QuotaExceededWarning, toHyphenateChars), AppStrings.QuotaExceededTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The info dialog appears only for whole-document runs and only while the setting
            // allows it; closing it without confirming aborts, and HideInFuture saves the changed
            // setting at once.
            if (mode == SelectionMode.All && us.ShowDocQuotaInfo)
            {
                var infoWin = new DocumentHyphenationCheckDialog(GetActiveWindowHandle(), toHyphenateChars, me.RemainingQuota);
                if (!(infoWin.ShowDialog() ?? false))
                    return;
                else if (infoWin.HideInFuture)
                {
                    us.ShowDocQuotaInfo = false;
                    us.Save();
                }
            }

            // Groups every change below into one custom undo record so the whole run undoes in one
            // step; undoRecord remembers whether the record was started, so the finally block ends
            // it only then.
            Application app = Globals.ThisAddIn.Application;
            UndoRecord undoRecord = null;
            if (app != null && app.UndoRecord != null)
            {
                undoRecord = app.UndoRecord;
                app.UndoRecord.StartCustomRecord(AppStrings.HyphenationUndoRecord);
            }

            // Screen updates stay off during the edits and are turned back on in the finally
            // block, even if a call throws.
            app.ScreenUpdating = false;
            // The second progress window counts characters, so its maximum is the total text
            // length.
            progress = Progress.CreateProgress(GetActiveWindowHandle(), progressCancelSource, toHyphenateChars);
            try
            {
                progress.Show();

                int processed = 0;
                foreach (var textRange in ranges)
                {
                    progress.UpdateStatus(AppStrings.Progress_Hyphenating, processed, 0);
                    // stepStart is the character offset where this range begins, e.g. after ranges
                    // of 400 and 250 characters the third starts at 650; it is passed to Update
                    // along with the progress window.
                    int stepStart = processed;
                    processed += textRange.Text.Length;

                    // When Word languages are used, a range with no code or with the code "*" gets
                    // a Word comment instead of being sent.
                    if (us.UseWordLanguage && (textRange.LanguageCode == null || textRange.LanguageCode == "*"))
                    {
                        doc.Comments.Add(textRange.Range, AppStrings.Hyphenation_UnsupportedLanguage);
                        continue;
                    }

                    try
                    {
                        // The language comes from the range when Word languages are used, and from
                        // the fixed language in the settings otherwise.
                        var hyph = hubClient.Hyphenate(textRange.Text,
                                us.UseWordLanguage ? textRange.LanguageCode : us.DefinedLanguage);

                        // A null or empty reply leaves the range as it is.
                        if (!string.IsNullOrEmpty(hyph))
                        {
                            textRange.Update(hyph, progress, stepStart);
                        }
                    }
                    catch (HyphenationException hex)
                    {
                        // A failing range is marked with a comment giving the status code and
                        // reason phrase, and the loop goes on with the next range.
                        doc.Comments.Add(textRange.Range, string.Format(AppStrings.Hyphenation_HyphenationFailed, (int)hex.StatusCode, hex.ReasonPhrase));
                    }
                }
            }
            finally
            {
                if (undoRecord != null)
                    Globals.ThisAddIn.Application.UndoRecord.EndCustomRecord();
                app.ScreenUpdating = true;
                progress.Done();
            }
        }

        public void btnRemoveCurrentParagraph_Click(IRibbonControl control) => RemoveHyphens(SelectionMode.SelectedParagraphs);

        public void btnRemoveWholeDocument_Click(IRibbonControl control) => RemoveHyphens(SelectionMode.All);

        /// <summary>
        /// Asks for a confirmation worded by mode and selection, then deletes optional hyphens in
        /// the same ranges the hyphenation would use.
        /// </summary>
        private void RemoveHyphens(SelectionMode mode)
        {
            Document doc = Globals.ThisAddIn.Application.ActiveDocument;

            if (doc == null)
                return;

            string text;

            if (mode == SelectionMode.All)
                text = AppStrings.ConfirmRemoveHyphens_WholeDocument;
            else
            {
                var sel = Globals.ThisAddIn.Application.Selection;
                // Same three cases as the paragraph button labels: no or empty selection, several
                // paragraphs, one paragraph.
                if (sel == null || sel.Start == sel.End)
                    text = AppStrings.ConfirmRemoveHyphens_Current;
                else if (sel.Range.Paragraphs.Count > 1)
                    text = AppStrings.ConfirmRemoveHyphens_SelectedMult;
                else
                    text = AppStrings.ConfirmRemoveHyphens_SelectedSingle;
            }

            if (MessageBox.Show(text, AppStrings.ConfirmRemoveHyphensTitle,
                    MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;


            var app = Globals.ThisAddIn.Application;
            app.ScreenUpdating = false;
            try
            {
                // progress is null here, which is allowed because GetRangesForHyphenation only
                // calls it through ?. In selected-paragraph mode, enumerating this also expands
                // the user's selection to whole paragraphs.
                var textRanges = GetRangesForHyphenation(doc, mode, null).Select(r => r.Range);

                foreach (var textRange in textRanges)
                {
                    var find = textRange.Find;

                    find.ClearFormatting();
                    find.Text = "\u001F"; //optional hyphen
                    find.Replacement.ClearFormatting();
                    find.Replacement.Text = "";

                    // Execute takes every argument by ref through COM interop, so each must be a
                    // variable; Type.Missing leaves that option at Word's default.
                    object findText = "\u001F";
                    object matchCase = Type.Missing;
                    object matchWholeWord = false;
                    object matchWildcards = false;
                    object matchSoundsLike = Type.Missing;
                    object matchAllWordForms = Type.Missing;
                    object forward = true;
                    object wrap = WdFindWrap.wdFindStop;
                    object format = Type.Missing;
                    object replaceWith = "";
                    object replace = WdReplace.wdReplaceAll;
                    object matchKashida = Type.Missing;
                    object matchDiacritics = Type.Missing;
                    object matchAlefHamza = Type.Missing;
                    object matchControl = Type.Missing;

                    // In order the arguments set: whole-word off, wildcards off, search forward,
                    // stop at the end of the range, no formatting, replace every match with
                    // nothing. wdFindStop keeps the replacement inside this range and stops it
                    // wrapping into the rest of the story.
                    find.Execute(ref findText, ref matchCase, ref matchWholeWord, ref matchWildcards, ref matchSoundsLike, ref matchAllWordForms, ref forward,
                        ref wrap, ref format, ref replaceWith, ref replace, ref matchKashida, ref matchDiacritics,
                        ref matchAlefHamza, ref matchControl);
                }
            }
            finally
            {
                app.ScreenUpdating = true;
            }
        }

        /// <summary>
        /// Returns a lazy chain in which each matching document style adds another SelectMany, so
        /// every range is cut once per ignored style. Styles are matched by their localized name;
        /// names from the paragraph list match only non-character styles and names from the
        /// character list match only character styles, so a name given in the wrong list matches
        /// nothing.
        /// </summary>
        private IEnumerable<RangeWithLanguage> FilterIgnoredStyles(IEnumerable<RangeWithLanguage> ranges, IEnumerable<string> ignoredCharacterStyles, IEnumerable<string> ignoredParagraphStyles, IProgress progress)
        {
            var filteredRanges = ranges;

            var ignoredParaStylesSet = new HashSet<string>(ignoredParagraphStyles ?? Enumerable.Empty<string>());
            var ignoredCharStylesSet = new HashSet<string>(ignoredCharacterStyles ?? Enumerable.Empty<string>());
            Styles documentStyles = Globals.ThisAddIn.Application.ActiveDocument.Styles;

            IEnumerable<Style> ignoredParagraphStyleObjects = !ignoredParaStylesSet.Any()
                ? Array.Empty<Style>()
                : documentStyles.Cast<Style>().Where(s =>
                    ignoredParaStylesSet.Contains(s.NameLocal) && s.Type != WdStyleType.wdStyleTypeCharacter);
            IEnumerable<Style> ignoredCharacterStyleObjects = !ignoredCharStylesSet.Any()
                ? Array.Empty<Style>()
                : documentStyles.Cast<Style>().Where(s =>
                    ignoredCharStylesSet.Contains(s.NameLocal) && s.Type == WdStyleType.wdStyleTypeCharacter);

            foreach (var ignoredStyle in ignoredParagraphStyleObjects.Concat(ignoredCharacterStyleObjects))
            {
                filteredRanges = filteredRanges.SelectMany(r => FilterByStyle(r, ignoredStyle, progress));
            }

            return filteredRanges;
        }

        /// <summary>
        /// Works on a duplicate so that Find does not move the caller's range. Each hit is widened
        /// to its paragraph for paragraph styles or its word for character styles, the text between
        /// the last kept position and the hit is yielded, and the search resumes after the hit.
        /// Example: range 0–100 with a hit widened to 38–52 yields 0–38, then searches 52–100 and,
        /// with no further hit, yields 52–100.
        /// </summary>
        private IEnumerable<RangeWithLanguage> FilterByStyle(RangeWithLanguage r, Style ignoredStyle, IProgress progress)
        {
            Range processedRange = r.Range.Duplicate;
            Find findStyle = processedRange.Find;
            findStyle.ClearFormatting();
            findStyle.Style = ignoredStyle;
            // Empty text with a style set makes Find match the next run in that style; wdFindStop
            // keeps the search inside the range.
            findStyle.Text = "";
            findStyle.Forward = true;
            findStyle.Wrap = WdFindWrap.wdFindStop;
            int start = processedRange.Start;
            int end = processedRange.End;
            while (findStyle.Execute())
            {
                if (ignoredStyle.Type != WdStyleType.wdStyleTypeCharacter)
                    processedRange.Expand(WdUnits.wdParagraph);
                else
                    processedRange.Expand(WdUnits.wdWord);

                int newStart = processedRange.Start;
                int newEnd = processedRange.End;

                // Skipped when the hit starts right at the current position, so no empty chunk is
                // produced.
                if (start < newStart)
                {
                    Range chunk = processedRange.Duplicate;
                    chunk.SetRange(start, newStart);
                    if (chunk.Text.Length > 0)
                    {
                        progress.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                        yield return new RangeWithLanguage(chunk, r.LanguageCode);
                    }
                }

                // A hit that reaches the end of the range leaves no remainder to search.
                start = newEnd;
                if (start >= end)
                    break;

                // Narrows the search range to the remainder and applies the Find settings again on
                // its Find object.
                processedRange.SetRange(start, end);
                findStyle = processedRange.Find;
                findStyle.ClearFormatting();
                findStyle.Style = ignoredStyle;
                findStyle.Text = "";
                findStyle.Forward = true;
                findStyle.Wrap = WdFindWrap.wdFindStop;
            }
            // Yields the text after the last hit, or the whole range when nothing matched.
            if (start < end)
            {
                Range chunk = processedRange.Duplicate;
                chunk.SetRange(start, end);
                if (chunk.Text.Length > 0)
                {
                    progress.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                    yield return new RangeWithLanguage(chunk, r.LanguageCode);
                }
            }
        }

        private IEnumerable<RangeWithLanguage> SplitRangesByLanguage(IEnumerable<RangeWithLanguage> ranges, IProgress progress)
        {
            return ranges.SelectMany(r => SplitRangeByLanguage(r, progress));
        }

        /// <summary>
        /// Ranges whose code is anything other than "*" pass through unchanged. The rest are split
        /// by paragraph and word, and neighbouring segments with the same code whose ends touch are
        /// merged again. Example: segments 0–50 de, 50–90 de and 90–120 en give 0–90 de and 90–120
        /// en.
        /// </summary>
        private IEnumerable<RangeWithLanguage> SplitRangeByLanguage(RangeWithLanguage range, IProgress progress)
        {
            if (range.LanguageCode != "*")
            {
                progress.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                yield return range;
                yield break;
            }

            // start and end begin at -1 so the first segment never triggers a yield of an empty
            // merged range.
            int start = -1, end = -1;
            string currentLang = null;

            foreach (var sub in GetLanguageSegmentsFromParagraphs(range, progress))
            {
                // Same language and adjacent to the previous segment: only the end grows.
                if (currentLang == sub.LanguageCode && end == sub.Range.Start)
                {
                    end = sub.Range.End;
                }
                else
                {
                    if (start < end)
                    {
                        progress.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                        var mergedRange = range.Range.Duplicate;
                        mergedRange.Start = start;
                        mergedRange.End = end;
                        yield return new RangeWithLanguage(mergedRange, currentLang);
                    }
                    start = sub.Range.Start;
                    end = sub.Range.End;
                    currentLang = sub.LanguageCode;
                }
            }

            if (start < end)
            {
                progress.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                var mergedRange = range.Range.Duplicate;
                mergedRange.Start = start;
                mergedRange.End = end;
                yield return new RangeWithLanguage(mergedRange, currentLang);
            }
        }

        /// <summary>
        /// A paragraph with a single code is yielded whole; a paragraph whose code comes back as
        /// "*" is split word by word.
        /// </summary>
        private IEnumerable<RangeWithLanguage> GetLanguageSegmentsFromParagraphs(RangeWithLanguage range, IProgress progress)
        {
            foreach (Paragraph paragraph in range.Range.Paragraphs)
            {
                var paraRange = paragraph.Range;
                var code = HyphenationLanguageHelper.GetLanguageCode(paraRange.LanguageID);
                if (code != "*")
                {
                    yield return new RangeWithLanguage(paraRange, code);
                }
                else
                {
                    foreach (var r in SplitParagraphRangeByLanguage(paraRange, progress))
                    {
                        yield return r;
                    }
                }
            }
        }

        /// <summary>
        /// Walks Word's words and cuts the paragraph wherever the language changes. Tokens without
        /// letters, such as punctuation, keep the current language and only push the end forward,
        /// so they stay with the text before them. Example: "Haus" (0–5, German), "." (5–6),
        /// "house" (6–11, English) gives 0–6 German and 6–11 English.
        /// </summary>
        private IEnumerable<RangeWithLanguage> SplitParagraphRangeByLanguage(Range paraRange, IProgress progress)
        {
            int start = paraRange.Start;
            int currentStart = paraRange.Start;
            bool first = true;
            WdLanguageID? current = null;

            foreach (Range word in paraRange.Words)
            {
                // Before the first lettered word this only moves currentStart, which that word
                // then overwrites, so leading punctuation falls outside every segment.
                if (word.Text is { } t && !t.Any(char.IsLetter))
                {
                    currentStart = word.End;
                    continue;
                }

                var detected = word.LanguageID;

                if (first)
                {
                    start = word.Start;
                    current = detected;
                    first = false;
                    currentStart = word.End;
                    continue;
                }

                if (detected == current)
                {
                    currentStart = word.End;
                    continue;
                }

                // Yields the run that just ended with the language it had; the start !=
                // currentStart check avoids an empty range.
                if (start != currentStart && current.HasValue)
                {
                    var subRange = paraRange.Duplicate;
                    subRange.SetRange(start, currentStart);
                    var lang = HyphenationLanguageHelper.GetLanguageCode(current.Value);
                    progress.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                    yield return new RangeWithLanguage(subRange, lang);
                }

                start = word.Start;
                current = detected;
                currentStart = word.End;
            }

            if (start != currentStart && current.HasValue)
            {
                var subRange = paraRange.Duplicate;
                subRange.SetRange(start, currentStart);
                var lang =HyphenationLanguageHelper.GetLanguageCode(current.Value);
                progress.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                yield return new RangeWithLanguage(subRange, lang);
            }
        }

        /// <summary>
        /// Lazy iterator, so nothing runs until it is enumerated. In whole-document mode it yields
        /// the main text, then optionally each non-blank header and footer of every section, the
        /// footnote and endnote stories when notes exist, and the text frames of shapes. Otherwise
        /// it expands the live selection to whole paragraphs, which changes what the user sees
        /// selected, and yields that range.
        /// </summary>
        private IEnumerable<RangeWithLanguage> GetRangesForHyphenation(Document activeDocument, SelectionMode mode, IProgress progress)
        {
            if (mode == SelectionMode.All)
            {
                progress?.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                yield return new RangeWithLanguage(activeDocument.Content);

                // The settings are read at enumeration time, not when the method is called.
                if (UserSettings.Load().HyphenateHeadersAndFooters)
                {
                    foreach (Section section in activeDocument.Sections)
                    {
                        if (section.Headers != null)
                        {
                            foreach (HeaderFooter header in section.Headers)
                            {
                                if (header.Range != null && header.Range.Text.Trim().Length > 0)
                                {
                                    progress?.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                                    yield return new RangeWithLanguage(header.Range);
                                }
                            }
                        }

                        if (section.Footers != null)
                        {
                            foreach (HeaderFooter footer in section.Footers)
                            {
                                if (footer.Range != null && footer.Range.Text.Trim().Length > 0)
                                {
                                    progress?.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                                    yield return new RangeWithLanguage(footer.Range);
                                }
                            }
                        }
                    }
                }

                // The story range is fetched only when the document has notes of that kind.
                if (activeDocument.Footnotes.Count > 0)
                {
                    var footnotes = GetStoryRange(activeDocument, WdStoryType.wdFootnotesStory);
                    if (footnotes != null)
                    {
                        progress?.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                        yield return new RangeWithLanguage(footnotes);
                    }
                }

                if (activeDocument.Endnotes.Count > 0)
                {
                    var endnotes = GetStoryRange(activeDocument, WdStoryType.wdEndnotesStory);
                    if (endnotes != null)
                    {
                        progress?.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                        yield return new RangeWithLanguage(endnotes);
                    }
                }

                foreach (var tfRange in GetTextFrameRanges(activeDocument))
                {
                    progress?.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                    yield return new RangeWithLanguage(tfRange);
                }
            }
            else
            {
                Microsoft.Office.Interop.Word.Selection sel = Globals.ThisAddIn.Application.Selection;
                if (sel != null && sel.Range != null)
                {
                    sel.Expand(WdUnits.wdParagraph);
                    progress?.UpdateStatus(AppStrings.Progress_CollectingText, 0, 0);
                    yield return new RangeWithLanguage(sel.Range);
                }
            }
        }

        /// <summary>
        /// Returns null when the story is missing, which Word reports by throwing, or when it holds
        /// only whitespace.
        /// </summary>
        private static Range GetStoryRange(Document doc, WdStoryType storyType)
        {
            try
            {
                var range = doc.StoryRanges[storyType];
                if (range != null && range.Text.Trim().Length > 0)
                    return range;
            }
            catch (COMException)
            {
                // Intentionally left empty:
                // There is no known alternative for checking whether a story range exists before accessing it via StoryRanges[]
            }

            return null;
        }

        /// <summary>
        /// Built eagerly into a list; a shape whose text frame throws is left out, as is a frame
        /// with no text or only whitespace.
        /// </summary>
        private static IEnumerable<Range> GetTextFrameRanges(Document doc)
        {
            var result = new List<Range>();

            foreach (Microsoft.Office.Interop.Word.Shape shape in doc.Shapes)
            {
                try
                {
                    if (shape.TextFrame != null && shape.TextFrame.HasText != 0)
                    {
                        var range = shape.TextFrame.TextRange;
                        if (range != null && range.Text.Trim().Length > 0)
                        {
                            result.Add(range);
                        }
                    }
                }
                catch (COMException)
                {
                    // Intentionally left empty:
                    // There is no known alternative for checking whether a shape range exists before accessing it via TextFrame.TextRange
                }
            }

            return result;
        }

        /// <summary>
        /// Opens the FAQ page with the system's default handler.
        /// </summary>
        public void btnFaq_Click(IRibbonControl control) => Process.Start("https://www.vendor.example/faq/category/hub");

        /// <summary>
        /// Opens the manual page with the system's default handler.
        /// </summary>
        public void btnManual_Click(IRibbonControl control)
        {
            Process.Start("https://www.vendor.example/manual/hub");
        }

        /// <summary>
        /// The about dialog is modal and owned by the active Word window.
        /// </summary>
        public void btnAbout_Click(IRibbonControl control) => new About(GetActiveWindowHandle()).ShowDialog();

        /// <summary>
        /// After the options are confirmed, the selection-dependent labels are refreshed.
        /// </summary>
        public void btnOptions_Click(IRibbonControl control) 
        {
            var win = new OptionsDialog(GetActiveWindowHandle());
            if (win.ShowDialog() ?? false)
            {
                HandleDocumentChanged();
            }
        }
        #endregion
    }
}
