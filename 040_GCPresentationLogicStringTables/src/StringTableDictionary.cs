using System;
using System.Windows;
using Siemens.MelveTra.GC.CommonUtilities;

namespace GC.PresentationLogic.StringTables
{
    public class StringTableDictionary : ILocMessageSource
    {
        /// <summary>
        /// Keeps a reference to the dictionary, so later changes to it show up in lookups.
        /// </summary>
        private ResourceDictionary _rd;

        /// <summary>
        /// Constructor creating a new sting table dictionary 
        /// </summary>
        /// <param name="rd">ResourceDictionary{key:LocalizationId,value:Text}</param>
        public StringTableDictionary(ResourceDictionary rd)
        {
            _rd = rd;
        }

        /// <summary>
        /// Looks for the localization id of the neccessary message and returns the content
        /// </summary>
        /// <param name="key">LocalizationId of the message to look for.</param>
        /// <param name="value">Content of the message.</param>
        /// <returns>True, if the message has been found, otherwise false.</returns>
        public bool LookupMessageId(string key, ref string value)
        {
            // value is left as it was when the key is missing, so callers keep their default text.
            bool result = false;
            try
            {
                if (key != null && _rd.Contains(key))
                {
                    // A non-string entry gives null here yet still returns true.
                    value = _rd[key] as string;
                    result = true;
                }
            }
            catch (Exception)
            {
                Logging.GetInstance().TraceEventPL(LoggingSeverity.Warning, "StringTableDictionary.LookupMessageId: couldn't find {0}", key);
                // The exception is logged and rethrown, so a failing lookup still reaches the
                // caller instead of counting as not found.
                throw;
            }
            return result;
        }

    }
}
