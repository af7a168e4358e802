namespace EvviTia {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert.
    // Ein Tool wie ResGen oder Visual Studio wurde verwendet, um diese Klasse zu generieren.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AppStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppStrings() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvviTia.AppStrings", typeof(AppStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        public static string AboutHeadline {
            get {
                return ResourceManager.GetString("AboutHeadline", resourceCulture);
            }
        }
        
        public static string AlwaysInstallUpdates {
            get {
                return ResourceManager.GetString("AlwaysInstallUpdates", resourceCulture);
            }
        }
        
        public static string AvailableStyles {
            get {
                return ResourceManager.GetString("AvailableStyles", resourceCulture);
            }
        }
        
        public static string BillingPlan {
            get {
                return ResourceManager.GetString("BillingPlan", resourceCulture);
            }
        }
        
        public static string ByCharacter {
            get {
                return ResourceManager.GetString("ByCharacter", resourceCulture);
            }
        }
        
        public static string ByParagraph {
            get {
                return ResourceManager.GetString("ByParagraph", resourceCulture);
            }
        }
        
        public static string ByWord {
            get {
                return ResourceManager.GetString("ByWord", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CannotContactServer {
            get {
                return ResourceManager.GetString("CannotContactServer", resourceCulture);
            }
        }
        
        public static string CheckForUpdates {
            get {
                return ResourceManager.GetString("CheckForUpdates", resourceCulture);
            }
        }
        
        public static string Copyright {
            get {
                return ResourceManager.GetString("Copyright", resourceCulture);
            }
        }
        
        public static string DoNotInstallAnyUpdate {
            get {
                return ResourceManager.GetString("DoNotInstallAnyUpdate", resourceCulture);
            }
        }
        
        public static string DontShowDocHyphenCheck {
            get {
                return ResourceManager.GetString("DontShowDocHyphenCheck", resourceCulture);
            }
        }
        
        public static string ExcludedFormats {
            get {
                return ResourceManager.GetString("ExcludedFormats", resourceCulture);
            }
        }
        
        public static string FindOutMore {
            get {
                return ResourceManager.GetString("FindOutMore", resourceCulture);
            }
        }
        
        public static string HeadersAndFooters {
            get {
                return ResourceManager.GetString("HeadersAndFooters", resourceCulture);
            }
        }
        
        public static string HubAccount {
            get {
                return ResourceManager.GetString("HubAccount", resourceCulture);
            }
        }
        
        public static string HubApiKey {
            get {
                return ResourceManager.GetString("HubApiKey", resourceCulture);
            }
        }
        
        public static string HubDictionariesInfo {
            get {
                return ResourceManager.GetString("HubDictionariesInfo", resourceCulture);
            }
        }
        
        public static string HubOrganization {
            get {
                return ResourceManager.GetString("HubOrganization", resourceCulture);
            }
        }
        
        public static string HubUserName {
            get {
                return ResourceManager.GetString("HubUserName", resourceCulture);
            }
        }
        
        public static string HyphenateHeadersAndFooters {
            get {
                return ResourceManager.GetString("HyphenateHeadersAndFooters", resourceCulture);
            }
        }
        
        public static string Hyphenation_HyphenationFailed {
            get {
                return ResourceManager.GetString("Hyphenation_HyphenationFailed", resourceCulture);
            }
        }
        
        public static string Hyphenation_UnsupportedLanguage {
            get {
                return ResourceManager.GetString("Hyphenation_UnsupportedLanguage", resourceCulture);
            }
        }
        
        public static string HyphenationLanguage {
            get {
                return ResourceManager.GetString("HyphenationLanguage", resourceCulture);
            }
        }
        
        public static string HyphenationStyle {
            get {
                return ResourceManager.GetString("HyphenationStyle", resourceCulture);
            }
        }
        
        public static string HyphenationStyle_AestheticOnly {
            get {
                return ResourceManager.GetString("HyphenationStyle_AestheticOnly", resourceCulture);
            }
        }
        
        public static string HyphenationStyle_All {
            get {
                return ResourceManager.GetString("HyphenationStyle_All", resourceCulture);
            }
        }
        
        public static string HyphenationStyle_AllButUnaesthetic {
            get {
                return ResourceManager.GetString("HyphenationStyle_AllButUnaesthetic", resourceCulture);
            }
        }
        
        public static string HyphenationStyle_Tallaren {
            get {
                return ResourceManager.GetString("HyphenationStyle_Tallaren", resourceCulture);
            }
        }
        
        public static string HyphenationStyle_PreferAesthetic {
            get {
                return ResourceManager.GetString("HyphenationStyle_PreferAesthetic", resourceCulture);
            }
        }
        
        public static string HyphenationStyle_Pronounciation {
            get {
                return ResourceManager.GetString("HyphenationStyle_Pronounciation", resourceCulture);
            }
        }
        
        public static string HyphenationUndoRecord {
            get {
                return ResourceManager.GetString("HyphenationUndoRecord", resourceCulture);
            }
        }
        
        public static string HyphenInsertion {
            get {
                return ResourceManager.GetString("HyphenInsertion", resourceCulture);
            }
        }
        
        public static string HyphenInsertionByCharacterDescription {
            get {
                return ResourceManager.GetString("HyphenInsertionByCharacterDescription", resourceCulture);
            }
        }
        
        public static string HyphenInsertionByParagraphDescription {
            get {
                return ResourceManager.GetString("HyphenInsertionByParagraphDescription", resourceCulture);
            }
        }
        
        public static string HyphenInsertionByWordDescription {
            get {
                return ResourceManager.GetString("HyphenInsertionByWordDescription", resourceCulture);
            }
        }
        
        public static string IgnoredCharacterStyles {
            get {
                return ResourceManager.GetString("IgnoredCharacterStyles", resourceCulture);
            }
        }
        
        public static string IgnoredParagraphStyles {
            get {
                return ResourceManager.GetString("IgnoredParagraphStyles", resourceCulture);
            }
        }
        
        public static string Impressum {
            get {
                return ResourceManager.GetString("Impressum", resourceCulture);
            }
        }
        
        public static string LanguageName_de {
            get {
                return ResourceManager.GetString("LanguageName_de", resourceCulture);
            }
        }
        
        public static string LanguageName_de_AT {
            get {
                return ResourceManager.GetString("LanguageName_de-AT", resourceCulture);
            }
        }
        
        public static string LanguageName_de_CH {
            get {
                return ResourceManager.GetString("LanguageName_de-CH", resourceCulture);
            }
        }
        
        public static string LanguageName_de_DE {
            get {
                return ResourceManager.GetString("LanguageName_de-DE", resourceCulture);
            }
        }
        
        public static string LanguageName_en {
            get {
                return ResourceManager.GetString("LanguageName_en", resourceCulture);
            }
        }
        
        public static string LanguageName_en_GB {
            get {
                return ResourceManager.GetString("LanguageName_en-GB", resourceCulture);
            }
        }
        
        public static string LanguageName_en_US {
            get {
                return ResourceManager.GetString("LanguageName_en-US", resourceCulture);
            }
        }
        
        public static string LanguageName_es {
            get {
                return ResourceManager.GetString("LanguageName_es", resourceCulture);
            }
        }
        
        public static string LanguageName_fr {
            get {
                return ResourceManager.GetString("LanguageName_fr", resourceCulture);
            }
        }
        
        public static string LanguageName_it {
            get {
                return ResourceManager.GetString("LanguageName_it", resourceCulture);
            }
        }
        
        public static string NotThisVersion {
            get {
                return ResourceManager.GetString("NotThisVersion", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        public static string OptionsViewModel_GetDescription_Unknown {
            get {
                return ResourceManager.GetString("OptionsViewModel_GetDescription_Unknown", resourceCulture);
            }
        }
        
        public static string PreferOfficeLanguage {
            get {
                return ResourceManager.GetString("PreferOfficeLanguage", resourceCulture);
            }
        }
        
        public static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
        
        public static string Progress_AnalyzingLanguage {
            get {
                return ResourceManager.GetString("Progress_AnalyzingLanguage", resourceCulture);
            }
        }
        
        public static string Progress_CollectingText {
            get {
                return ResourceManager.GetString("Progress_CollectingText", resourceCulture);
            }
        }
        
        public static string Progress_FilteringFormats {
            get {
                return ResourceManager.GetString("Progress_FilteringFormats", resourceCulture);
            }
        }
        
        public static string Progress_Hyphenating {
            get {
                return ResourceManager.GetString("Progress_Hyphenating", resourceCulture);
            }
        }
        
        public static string QuotaExceededTitle {
            get {
                return ResourceManager.GetString("QuotaExceededTitle", resourceCulture);
            }
        }
        
        public static string QuotaExceededWarning {
            get {
                return ResourceManager.GetString("QuotaExceededWarning", resourceCulture);
            }
        }
        
        public static string QuotaFormatString {
            get {
                return ResourceManager.GetString("QuotaFormatString", resourceCulture);
            }
        }
        
        public static string QuotaInformation {
            get {
                return ResourceManager.GetString("QuotaInformation", resourceCulture);
            }
        }
        
        public static string QuotaUsageInfo {
            get {
                return ResourceManager.GetString("QuotaUsageInfo", resourceCulture);
            }
        }
        
        public static string QuotaUsageTitle {
            get {
                return ResourceManager.GetString("QuotaUsageTitle", resourceCulture);
            }
        }
        
        public static string RemainingQuota {
            get {
                return ResourceManager.GetString("RemainingQuota", resourceCulture);
            }
        }
        
        public static string RemoveHyphensUndoRecord {
            get {
                return ResourceManager.GetString("RemoveHyphensUndoRecord", resourceCulture);
            }
        }
        
        public static string ConfirmRemoveHyphens_WholeDocument {
            get {
                return ResourceManager.GetString("ConfirmRemoveHyphens_WholeDocument", resourceCulture);
            }
        }
        
        public static string ConfirmRemoveHyphens_Current {
            get {
                return ResourceManager.GetString("ConfirmRemoveHyphens_Current", resourceCulture);
            }
        }
        
        public static string ConfirmRemoveHyphens_SelectedSingle {
            get {
                return ResourceManager.GetString("ConfirmRemoveHyphens_SelectedSingle", resourceCulture);
            }
        }
        
        public static string ConfirmRemoveHyphens_SelectedMult {
            get {
                return ResourceManager.GetString("ConfirmRemoveHyphens_SelectedMult", resourceCulture);
            }
        }
        
        public static string ConfirmRemoveHyphensTitle {
            get {
                return ResourceManager.GetString("ConfirmRemoveHyphensTitle", resourceCulture);
            }
        }
        
        public static string RestartForLanguageUpdate {
            get {
                return ResourceManager.GetString("RestartForLanguageUpdate", resourceCulture);
            }
        }
        
        public static string RibbonDetail_btnAbout {
            get {
                return ResourceManager.GetString("RibbonDetail_btnAbout", resourceCulture);
            }
        }
        
        public static string RibbonDetail_btnCurrentParagraph_Current {
            get {
                return ResourceManager.GetString("RibbonDetail_btnCurrentParagraph_Current", resourceCulture);
            }
        }
        
        public static string RibbonDetail_btnCurrentParagraph_SelectedMult {
            get {
                return ResourceManager.GetString("RibbonDetail_btnCurrentParagraph_SelectedMult", resourceCulture);
            }
        }
        
        public static string RibbonDetail_btnCurrentParagraph_SelectedSingle {
            get {
                return ResourceManager.GetString("RibbonDetail_btnCurrentParagraph_SelectedSingle", resourceCulture);
            }
        }
        
        public static string RibbonDetail_btnFaq {
            get {
                return ResourceManager.GetString("RibbonDetail_btnFaq", resourceCulture);
            }
        }
        
        public static string RibbonDetail_btnManual {
            get {
                return ResourceManager.GetString("RibbonDetail_btnManual", resourceCulture);
            }
        }
        
        public static string RibbonDetail_btnOptions {
            get {
                return ResourceManager.GetString("RibbonDetail_btnOptions", resourceCulture);
            }
        }
        
        public static string RibbonDetail_btnRemoveCurrentParagraph_Current {
            get {
                return ResourceManager.GetString("RibbonDetail_btnRemoveCurrentParagraph_Current", resourceCulture);
            }
        }
        
        public static string RibbonDetail_btnRemoveCurrentParagraph_SelectedMult {
            get {
                return ResourceManager.GetString("RibbonDetail_btnRemoveCurrentParagraph_SelectedMult", resourceCulture);
            }
        }
        
        public static string RibbonDetail_btnRemoveCurrentParagraph_SelectedSingle {
            get {
                return ResourceManager.GetString("RibbonDetail_btnRemoveCurrentParagraph_SelectedSingle", resourceCulture);
            }
        }
        
        public static string RibbonDetail_btnRemoveWholeDocument {
            get {
                return ResourceManager.GetString("RibbonDetail_btnRemoveWholeDocument", resourceCulture);
            }
        }
        
        public static string RibbonDetail_btnWholeDocument {
            get {
                return ResourceManager.GetString("RibbonDetail_btnWholeDocument", resourceCulture);
            }
        }
        
        public static string RibbonDetail_splitRemoveHyphens {
            get {
                return ResourceManager.GetString("RibbonDetail_splitRemoveHyphens", resourceCulture);
            }
        }
        
        public static string RibbonDetail_splitStartHyphenation {
            get {
                return ResourceManager.GetString("RibbonDetail_splitStartHyphenation", resourceCulture);
            }
        }
        
        public static string RibbonLabel_btnAbout {
            get {
                return ResourceManager.GetString("RibbonLabel_btnAbout", resourceCulture);
            }
        }
        
        public static string RibbonLabel_btnCurrentParagraph_Current {
            get {
                return ResourceManager.GetString("RibbonLabel_btnCurrentParagraph_Current", resourceCulture);
            }
        }
        
        public static string RibbonLabel_btnCurrentParagraph_SelectedMult {
            get {
                return ResourceManager.GetString("RibbonLabel_btnCurrentParagraph_SelectedMult", resourceCulture);
            }
        }
        
        public static string RibbonLabel_btnCurrentParagraph_SelectedSingle {
            get {
                return ResourceManager.GetString("RibbonLabel_btnCurrentParagraph_SelectedSingle", resourceCulture);
            }
        }
        
        public static string RibbonLabel_btnFaq {
            get {
                return ResourceManager.GetString("RibbonLabel_btnFaq", resourceCulture);
            }
        }
        
        public static string RibbonLabel_btnManual {
            get {
                return ResourceManager.GetString("RibbonLabel_btnManual", resourceCulture);
            }
        }
        
        public static string RibbonLabel_btnOptions {
            get {
                return ResourceManager.GetString("RibbonLabel_btnOptions", resourceCulture);
            }
        }
        
        public static string RibbonLabel_btnRemoveCurrentParagraph_Current {
            get {
                return ResourceManager.GetString("RibbonLabel_btnRemoveCurrentParagraph_Current", resourceCulture);
            }
        }
        
        public static string RibbonLabel_btnRemoveCurrentParagraph_SelectedMult {
            get {
                return ResourceManager.GetString("RibbonLabel_btnRemoveCurrentParagraph_SelectedMult", resourceCulture);
            }
        }
        
        public static string RibbonLabel_btnRemoveCurrentParagraph_SelectedSingle {
            get {
                return ResourceManager.GetString("RibbonLabel_btnRemoveCurrentParagraph_SelectedSingle", resourceCulture);
            }
        }
        
        public static string RibbonLabel_btnRemoveWholeDocument {
            get {
                return ResourceManager.GetString("RibbonLabel_btnRemoveWholeDocument", resourceCulture);
            }
        }
        
        public static string RibbonLabel_btnWholeDocument {
            get {
                return ResourceManager.GetString("RibbonLabel_btnWholeDocument", resourceCulture);
            }
        }
        
        public static string RibbonLabel_mainDhsGroup {
            get {
                return ResourceManager.GetString("RibbonLabel_mainDhsGroup", resourceCulture);
            }
        }
        
        public static string RibbonLabel_mainTab {
            get {
                return ResourceManager.GetString("RibbonLabel_mainTab", resourceCulture);
            }
        }
        
        public static string RibbonLabel_splitRemoveHyphens {
            get {
                return ResourceManager.GetString("RibbonLabel_splitRemoveHyphens", resourceCulture);
            }
        }
        
        public static string RibbonLabel_splitStartHyphenation {
            get {
                return ResourceManager.GetString("RibbonLabel_splitStartHyphenation", resourceCulture);
            }
        }
        
        public static string RibbonTip_btnAbout {
            get {
                return ResourceManager.GetString("RibbonTip_btnAbout", resourceCulture);
            }
        }
        
        public static string ServerError {
            get {
                return ResourceManager.GetString("ServerError", resourceCulture);
            }
        }
        
        public static string ShowQuotaInfo {
            get {
                return ResourceManager.GetString("ShowQuotaInfo", resourceCulture);
            }
        }
        
        public static string StyleForLanguageWarning {
            get {
                return ResourceManager.GetString("StyleForLanguageWarning", resourceCulture);
            }
        }
        
        public static string StylesLoading {
            get {
                return ResourceManager.GetString("StylesLoading", resourceCulture);
            }
        }
        
        public static string TabHub {
            get {
                return ResourceManager.GetString("TabHub", resourceCulture);
            }
        }
        
        public static string TabInsertion {
            get {
                return ResourceManager.GetString("TabInsertion", resourceCulture);
            }
        }
        
        public static string TabSelection {
            get {
                return ResourceManager.GetString("TabSelection", resourceCulture);
            }
        }
        
        public static string TabUi {
            get {
                return ResourceManager.GetString("TabUi", resourceCulture);
            }
        }
        
        public static string UiLanguage {
            get {
                return ResourceManager.GetString("UiLanguage", resourceCulture);
            }
        }
        
        public static string UpdateDeactivationNotice {
            get {
                return ResourceManager.GetString("UpdateDeactivationNotice", resourceCulture);
            }
        }
        
        public static string UpdateSettings {
            get {
                return ResourceManager.GetString("UpdateSettings", resourceCulture);
            }
        }
        
        public static string UpdateWindowTitle {
            get {
                return ResourceManager.GetString("UpdateWindowTitle", resourceCulture);
            }
        }
        
        public static string UseDefinedLanguage {
            get {
                return ResourceManager.GetString("UseDefinedLanguage", resourceCulture);
            }
        }
        
        public static string UserDictionariesO {
            get {
                return ResourceManager.GetString("UserDictionariesO", resourceCulture);
            }
        }
        
        public static string UseWordLanguage {
            get {
                return ResourceManager.GetString("UseWordLanguage", resourceCulture);
            }
        }
        
        public static string VerifyApiKey {
            get {
                return ResourceManager.GetString("VerifyApiKey", resourceCulture);
            }
        }
        
        public static string VersionString {
            get {
                return ResourceManager.GetString("VersionString", resourceCulture);
            }
        }
        
        public static string WaitingForDownload {
            get {
                return ResourceManager.GetString("WaitingForDownload", resourceCulture);
            }
        }
    }
}
