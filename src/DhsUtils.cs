using System.Globalization;
using System.Threading;
using System.Windows.Threading;
using EvviTia;

/// <summary>
/// Helpers the add-in's classes import statically.
/// </summary>
public static class DhsUtils
{
    public static class LanguageSetter
    {
        /// <summary>
        /// Takes Office's language when it is preferred or the user chose none, else the user's,
        /// and makes the ribbon and the windows speak it.
        /// </summary>
        public static void Init(string officeLanguage, string uiLanguage, bool preferOfficeLanguage)
        {
            var language = preferOfficeLanguage || string.IsNullOrEmpty(uiLanguage) ? officeLanguage : uiLanguage;
            var culture = CultureInfo.GetCultureInfo(language);
            AppStrings.Culture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }

    public static class DispatcherUtils
    {
        /// <summary>
        /// Installs a synchronization context on the dispatcher, so later work is sent back to it.
        /// </summary>
        public static void SetContext(Dispatcher dispatcher)
        {
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(dispatcher));
        }
    }
}
