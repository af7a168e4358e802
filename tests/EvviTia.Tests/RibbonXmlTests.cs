/*
 * Checks that the ribbon XML embedded in the assembly agrees with the AppStrings resources: every
 * element whose getLabel callback is GetLabel must have a non-empty label string.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace EvviTia.Tests
{
    public class RibbonXmlTests
    {
        [Fact]
        public void EveryControlThatAsksGetLabelHasItsLabel()
        {
            XDocument ribbon;
            using (var stream = typeof(AppStrings).Assembly.GetManifestResourceStream("EvviTia.Ribbon.xml"))
                ribbon = XDocument.Load(stream);

            // The __btn and __mnu parts are removed before the lookup, so each key is RibbonLabel_
            // followed by the remaining id.
            var ids = ribbon.Descendants().Where(e => (string)e.Attribute("getLabel") == "GetLabel")
                .Select(e => ((string)e.Attribute("id")).Replace("__btn", "").Replace("__mnu", "")).ToList();

            // At least one matching control must be found; with an empty list the loop below would
            // pass without checking anything.
            Assert.Contains("btnCurrentParagraph", ids);
            foreach (var id in ids)
            {
                // The two current-paragraph buttons each need three labels, for example
                // RibbonLabel_btnCurrentParagraph_Current, _SelectedSingle and _SelectedMult.
                var keys = id == "btnCurrentParagraph" || id == "btnRemoveCurrentParagraph"
                    ? new[] { "_Current", "_SelectedSingle", "_SelectedMult" }.Select(v => "RibbonLabel_" + id + v)
                    : new[] { "RibbonLabel_" + id };
                foreach (var key in keys)
                    Assert.False(string.IsNullOrEmpty(AppStrings.ResourceManager.GetString(key)), key);
            }
        }
    }
}
