namespace EvviTia
{
    /// <summary>
    /// Progress of a run in Word's UI thread; Progress shows it in a window.
    /// </summary>
    public interface IProgress
    {
        /// <summary>
        /// Shows text and value; a maximum of 0 keeps the current one. Throws
        /// OperationCanceledException once the user has cancelled the run.
        /// </summary>
        void UpdateStatus(string text, double value, double maximum);
    }
}
