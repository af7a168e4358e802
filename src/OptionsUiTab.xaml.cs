using System.Windows.Controls;

namespace EvviTia
{
    /// <summary>
    /// Interaction logic for OptionsUiTab.xaml
    /// </summary>
    public partial class OptionsUiTab : UserControl
    {
        public OptionsUiTab()
        {
            // Builds the XAML tree; the internal myself field is null until this runs.
            InitializeComponent();
        }
    }
}
