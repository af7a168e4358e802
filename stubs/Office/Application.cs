// Stands in for Microsoft Word's object model, which only Word on Windows provides.
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_WindowSelectionChangeEventHandler(Selection Sel);

    public delegate void ApplicationEvents4_WindowBeforeRightClickEventHandler(Selection Sel, ref bool Cancel);

    public delegate void ApplicationEvents4_DocumentChangeEventHandler();

    /// <summary>
    /// Word's application as the add-in sees it; the host raises its events through the On*
    /// methods.
    /// </summary>
    public class Application
    {
        public Document ActiveDocument { get; set; }

        /// <summary>
        /// The active document's selection; throws COMException without a document, as Word does.
        /// </summary>
        public Selection Selection => ActiveDocument?.Selection ?? throw new COMException("This command is not available because no document is open.");

        public MsoLanguageID Language { get; set; } = MsoLanguageID.msoLanguageIDEnglishUS;

        public string Version { get; set; } = "16.0";

        public Window ActiveWindow { get; } = new Window();

        public UndoRecord UndoRecord { get; } = new UndoRecord();

        public bool ScreenUpdating { get; set; } = true;

        public event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;

        public event ApplicationEvents4_WindowBeforeRightClickEventHandler WindowBeforeRightClick;

        public event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;

        public void OnWindowSelectionChange() => WindowSelectionChange?.Invoke(Selection);

        /// <summary>
        /// Gives true when a handler cancelled the context menu.
        /// </summary>
        public bool OnWindowBeforeRightClick()
        {
            bool cancel = false;
            WindowBeforeRightClick?.Invoke(Selection, ref cancel);
            return cancel;
        }

        public void OnDocumentChange() => DocumentChange?.Invoke();
    }

    public class Selection
    {
        private readonly Range range;

        internal Selection(Range range)
        {
            this.range = range;
        }

        public int Start
        {
            get => range.Start;
            set => range.Start = value;
        }

        public int End
        {
            get => range.End;
            set => range.End = value;
        }

        public Range Range => range.Duplicate;

        public int Expand(WdUnits Unit) => range.Expand(Unit);
    }

    public class Window
    {
        public int Hwnd => 0;
    }

    /// <summary>
    /// Word's custom undo record; this stand-in has no undo and only tracks whether one is open.
    /// </summary>
    public class UndoRecord
    {
        public bool IsRecordingCustomRecord { get; private set; }

        public void StartCustomRecord(string Name)
        {
            IsRecordingCustomRecord = true;
        }

        public void EndCustomRecord()
        {
            IsRecordingCustomRecord = false;
        }
    }
}
