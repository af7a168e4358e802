/*
 * A modal message dialog with an optional hyperlink, opened through static helpers that build the
 * dialog, fill its nested view model and block until it closes. The owner window handle comes from
 * a static callback. Without the callback, IntPtr.Zero is passed as the owner. The view model
 * raises change notifications so bindings to Message, LinkUri, LinkText and HasLink stay current.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace EvviTia
{
    public partial class NotificationDialog : DialogBase
    {
        /// <summary>
        /// Set this before calling Show or ShowWithTitle to give the dialog an owner. When it is
        /// null, the base constructor receives IntPtr.Zero.
        /// </summary>
        public static Func<IntPtr> OwnerHandleCallback { get; set; }

        public NotificationDialogViewModel ViewModel => DataContext as NotificationDialogViewModel;

        public NotificationDialog(IntPtr ownerHandle)
          : base(ownerHandle)
        {
            InitializeComponent();
            // ViewModel reads DataContext, so it is null until this assignment. The static
            // helpers' object initializer relies on it being set here.
            DataContext = new NotificationDialogViewModel();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public static void Show(string message, string linkUri = null, string linkText = null)
        {
            ShowWithTitle(message, AppStrings.ProductName, linkUri, linkText);
        }

        public static void ShowWithTitle(string message, string title, string linkUri = null, string linkText = null)
        {
            var intPtr = OwnerHandleCallback?.Invoke() ?? IntPtr.Zero;
            // The initializer runs after the constructor, so ViewModel already exists. A null
            // linkText falls back to the localized FindOutMore text.
            var dlg = new NotificationDialog(intPtr)
            {
                Title = title,
                ViewModel = {
                    Message = message,
                    LinkUri = linkUri,
                    LinkText = linkText ?? AppStrings.FindOutMore
                }
            };
            // Blocks until Button_Click closes the dialog.
            dlg.ShowDialog();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Opens the URI through the shell's default handler. Nothing happens without a
            // LinkUri.
            if (ViewModel?.LinkUri != null)
                Process.Start(new ProcessStartInfo(ViewModel?.LinkUri));
        }

        public class NotificationDialogViewModel : ViewModelBase
        {
            private string _message;
            private string _linkUri;
            private string _linkText;

            public string Message
            {
                get => _message;
                set
                {
                    // The ordinal equality check skips notification when the value is unchanged.
                    // The other setters follow the same pattern.
                    if (string.Equals(_message, value, StringComparison.Ordinal))
                        return;

                    _message = value;
                    OnPropertyChanged(nameof(Message));
                }
            }

            public string LinkUri
            {
                get => _linkUri;
                set
                {
                    if (string.Equals(_linkUri, value, StringComparison.Ordinal))
                        return;

                    _linkUri = value;
                    // HasLink is derived from LinkUri, so it is announced whenever LinkUri
                    // changes.
                    OnPropertyChanged(nameof(HasLink));
                    OnPropertyChanged(nameof(LinkUri));
                }
            }

            public string LinkText
            {
                get => _linkText;
                set
                {
                    if (string.Equals(_linkText, value, StringComparison.Ordinal))
                        return;

                    _linkText = value;
                    OnPropertyChanged(nameof(LinkText));
                }
            }

            public bool HasLink => LinkUri != null;
        }
    }
}
