using System;
using System.Windows;

namespace EvviTia
{
    /// <summary>
    /// Shows the product name, the add-in's assembly version and the publisher information.
    /// </summary>
    public partial class About : DialogBase
    {
        public About(IntPtr owner)
          : base(owner)
        {
            InitializeComponent();
            VersionText.Text = string.Format(AppStrings.VersionString, typeof(About).Assembly.GetName().Version);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
