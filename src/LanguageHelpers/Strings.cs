namespace MimeZo.LanguageHelpers
{
    /// <summary>Texts of the password form, from the app's resources.</summary>
    public static class Strings
    {
        static string T(string key) => App.Languageservices.gettext(key);
        public static string strGood => T("strGood");
        public static string strStrong => T("strStrong");
        public static string strWeak => T("strWeak");
        public static string strNewPasswordLengthvalidation => T("strNewPasswordLengthvalidation");
        public static string strConfirmpasswordvalidation => T("strConfirmpasswordvalidation");
        public static string strPasswordvalidation => T("strPasswordvalidation");
        public static string strYoudonthavepasswordEnter => T("strYoudonthavepasswordEnter");
    }

    /// <summary>App.Languageservices: the text of a key in the player's language.</summary>
    public class LanguageServices
    {
        public string gettext(string key) => (string)new TranslateExtension { Text = key }.ProvideValue(null);
    }
}
