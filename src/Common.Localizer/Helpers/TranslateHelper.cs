namespace Common.Localizer.Helpers
{
    public static class TranslateHelper
    {
        /// <summary>
        /// The source strings are English and no translation table ships, so the source text is
        /// the text in the user's language.
        /// </summary>
        public static string Translate(this string text)
        {
            return text;
        }
    }
}
