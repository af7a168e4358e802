using System;
using System.Windows.Controls;

namespace EvviTia
{
    internal static class ViewUtils
    {
        /// <summary>
        /// Lays out every tab in turn and sets the TabControl's MinWidth and MinHeight to the
        /// largest of them, so a window that sizes to its content keeps its size when the user
        /// switches tabs. Call it once the TabControl has loaded.
        /// </summary>
        internal static void LayoutTabControl(TabControl tabControl)
        {
            if (tabControl == null || tabControl.Items.Count == 0)
                return;

            int selectedIndex = Math.Max(tabControl.SelectedIndex, 0);
            double width = 0;
            double height = 0;

            // Only the selected tab's content is in the visual tree, so each tab is selected and
            // laid out to measure it.
            for (int i = 0; i < tabControl.Items.Count; i++)
            {
                tabControl.SelectedIndex = i;
                tabControl.UpdateLayout();
                width = Math.Max(width, tabControl.DesiredSize.Width);
                height = Math.Max(height, tabControl.DesiredSize.Height);
            }

            tabControl.SelectedIndex = selectedIndex;

            // DesiredSize includes the margin, MinWidth and MinHeight do not.
            var margin = tabControl.Margin;
            tabControl.MinWidth = Math.Max(0, width - margin.Left - margin.Right);
            tabControl.MinHeight = Math.Max(0, height - margin.Top - margin.Bottom);
        }
    }
}
