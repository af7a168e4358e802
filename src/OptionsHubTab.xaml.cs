using System.Windows.Controls;

namespace EvviTia
{
    /// <summary>
    /// Interaction logic for OptionsHubTab.xaml
    /// </summary>
    public partial class OptionsHubTab : UserControl
    {
        public OptionsHubTab()
        {
            // Builds the XAML tree; the internal myself field is null until this runs.
            InitializeComponent();
        }
    }
}
