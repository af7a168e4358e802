using System.Windows.Controls;

namespace EvviTia
{
    /// <summary>
    /// Interaction logic for OptionsTextSelectionTab.xaml
    /// </summary>
    public partial class OptionsTextSelectionTab : UserControl
    {
        public OptionsTextSelectionTab()
        {
            // Builds the XAML tree; the internal myself field is null until this runs.
            InitializeComponent();
        }
    }
}
