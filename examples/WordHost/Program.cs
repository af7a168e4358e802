// Does Word's part and no more: opens a text file as a stand-in Word document, loads the add-in
// as Word would, presses one ribbon button and prints the document afterwards.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using EvviTia;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

internal static class Program
{
    [STAThread]
    private static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("usage: WordHost FILE LANGUAGE BUTTON");
            Console.Error.WriteLine("  LANGUAGE: e.g. de-DE or en-US");
            Console.Error.WriteLine("  BUTTON: btnWholeDocument, btnCurrentParagraph, btnRemoveWholeDocument or btnRemoveCurrentParagraph");
            return 2;
        }

        var language = (WdLanguageID)CultureInfo.GetCultureInfo(args[1]).LCID;
        var document = new Document(File.ReadAllText(args[0]), language);
        var application = new Application { ActiveDocument = document, Language = (MsoLanguageID)language };

        var ribbon = (Ribbon)new ThisAddIn(application).CreateRibbonExtensibilityObject();
        ribbon.GetCustomUI("Microsoft.Word.Document");
        ribbon.Ribbon_Load(new HostRibbon());
        typeof(Ribbon).GetMethod(args[2] + "_Click").Invoke(ribbon, new object[] { new HostControl(args[2]) });

        // Word shows an optional hyphen as '¬'.
        Console.OutputEncoding = Encoding.UTF8;
        Console.WriteLine(document.Content.Text.Replace('\u001F', '¬').Replace("\r", Environment.NewLine));
        return 0;
    }

    /// <summary>
    /// Word's ribbon: this host draws none, so there is nothing to refresh.
    /// </summary>
    private class HostRibbon : IRibbonUI
    {
        public void Invalidate()
        {
        }

        public void InvalidateControl(string ControlID)
        {
        }
    }

    private class HostControl : IRibbonControl
    {
        public HostControl(string id)
        {
            Id = id;
        }

        public string Id { get; }
    }
}
