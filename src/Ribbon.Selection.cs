namespace EvviTia
{
    public partial class Ribbon
    {
        /// <summary>
        /// Keeps the paragraph buttons' labels in step with Word's selection.
        /// </summary>
        private void InitSelectionListener()
        {
            var app = Globals.ThisAddIn.Application;
            app.WindowSelectionChange += HandleSelectionChanged;
            app.WindowBeforeRightClick += HandleContextOpen;
            app.DocumentChange += HandleDocumentChanged;
        }
    }
}
