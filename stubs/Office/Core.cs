// Stands in for Microsoft Word's object model, here Office's ribbon interfaces
// (Microsoft.Office.Core), which only Word on Windows provides. The program that loads the add-in
// implements IRibbonUI and IRibbonControl.
namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonUI
    {
        void Invalidate();

        void InvalidateControl(string ControlID);
    }

    public interface IRibbonControl
    {
        string Id { get; }
    }

    /// <summary>
    /// Values are LCIDs.
    /// </summary>
    public enum MsoLanguageID
    {
        msoLanguageIDGerman = 1031,
        msoLanguageIDEnglishUS = 1033
    }
}
