namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Builds localized messages from the registered message source.
    /// </summary>
    public static class MessageBuilder
    {
        private static ILocMessageSource _messageSource;

        /// <summary>
        /// Replaces the source that later lookups use.
        /// </summary>
        public static void RegisterMessageSource(ILocMessageSource messageSource)
        {
            _messageSource = messageSource;
        }

        /// <summary>
        /// The text for key, or the key itself when no source knows it.
        /// </summary>
        public static string BuildMessage(string key)
        {
            return BuildMessage(key, key);
        }

        /// <summary>
        /// The text for key, or defaultText when no source knows it. The text is not formatted.
        /// </summary>
        public static string BuildMessage(string key, string defaultText)
        {
            string value = defaultText ?? key;
            if (_messageSource != null)
            {
                _messageSource.LookupMessageId(key, ref value);
            }
            return value;
        }

        /// <summary>
        /// The text for key (or defaultText), formatted with args.
        /// </summary>
        public static string BuildMessage(string key, string defaultText, params object[] args)
        {
            return string.Format(BuildMessage(key, defaultText), args);
        }
    }
}
