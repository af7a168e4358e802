using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace EvviTia
{
    /// <summary>
    /// Non-modal progress window for a run in Word's UI thread. UpdateStatus lets the window
    /// repaint and take the Cancel click, and ends the run by throwing once it was cancelled.
    /// </summary>
    public partial class Progress : DialogBase, IProgress
    {
        private readonly CancellationTokenSource _cancelSource;
        private bool _done;
        private bool _closed;

        private Progress(IntPtr ownerHandle, CancellationTokenSource cancelSource, double maximum)
          : base(ownerHandle)
        {
            InitializeComponent();
            _cancelSource = cancelSource;
            StatusProgressBar.Maximum = maximum;
        }

        public static Progress CreateProgress(IntPtr owner, CancellationTokenSource cancelSource, double maximum)
        {
            return new Progress(owner, cancelSource, maximum);
        }

        /// <summary>
        /// Shows text and value; a maximum of 0 keeps the current one. Throws
        /// OperationCanceledException once the cancellation source is cancelled.
        /// </summary>
        public void UpdateStatus(string text, double value, double maximum)
        {
            StatusText.Text = text;
            if (maximum > 0)
                StatusProgressBar.Maximum = maximum;
            StatusProgressBar.Value = value;

            DoEvents();

            _cancelSource.Token.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Closes the window at the end of the run; closing it this way does not cancel.
        /// </summary>
        public void Done()
        {
            _done = true;
            if (!_closed)
                Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            _cancelSource.Cancel();
        }

        /// <summary>
        /// Closing the window before Done, e.g. with its close button, cancels the run.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!_done && !e.Cancel)
                _cancelSource.Cancel();
        }

        protected override void OnClosed(EventArgs e)
        {
            _closed = true;
            base.OnClosed(e);
        }

        /// <summary>
        /// Processes the waiting messages down to Background priority, so the window renders and
        /// takes input while the caller keeps the UI thread busy.
        /// </summary>
        private void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }

        private static object ExitFrame(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }
    }
}
