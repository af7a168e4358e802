using System;
using System.Windows;

namespace EvviTia
{
    /// <summary>
    /// Asks before a whole-document run how much of the quota it takes. ShowDialog returns true
    /// on OK and false on Cancel.
    /// </summary>
    public partial class DocumentHyphenationCheckDialog : DialogBase
    {
        public DocumentHyphenationCheckDialog(IntPtr owner, int characters, int remainingQuota)
          : base(owner)
        {
            InitializeComponent();
            InfoText.Text = string.Format(AppStrings.QuotaUsageInfo, characters, remainingQuota);
        }

        /// <summary>
        /// True when the user ticked that this dialog should not be shown again.
        /// </summary>
        public bool HideInFuture => HideInFutureCheckBox.IsChecked == true;

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
