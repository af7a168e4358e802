/*
 * A modal options dialog. OK saves the view model and closes with DialogResult true, while Cancel
 * closes with false and saves nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace EvviTia
{
    public partial class OptionsDialog : DialogBase
    {
        public OptionsDialog(IntPtr ownerHandle)
          : base(ownerHandle)
        {
            // DataContext is assigned before InitializeComponent, so bindings created while the
            // markup loads already see the view model.
            DataContext = new OptionsViewModel();
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as OptionsViewModel)?.Save();
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void TabControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewUtils.LayoutTabControl((TabControl)sender);
        }
    }
}
