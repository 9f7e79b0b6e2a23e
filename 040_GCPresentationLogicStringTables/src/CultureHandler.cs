/*
 * Sets the current thread's UI culture from a locale id and loads the matching WPF string
 * dictionary into the application resources. Each loaded dictionary is also registered with
 * MessageBuilder as a message source. FindLanguageArgument pulls the id out of the command line,
 * and SetCultureOfCurrentThread picks one of three dictionaries: German when the UI language is
 * "de", English otherwise, or an identity mode in which every string resource maps to its own key.
 * Application.Current must exist before activation, because every loader merges into its
 * resources.
 */
using System;
using System.Globalization;
using System.Threading;
using View = System.Windows.MessageBox;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Windows;
using System.Windows.Markup;
using System.Collections;

namespace GC.PresentationLogic.StringTables
{
    /// <summary>
    /// Loads GcStringDictionaryEN.xaml or GcStringDictionaryDE.xaml
    /// </summary>
    public class CultureHandler
    {
        /// <summary>
        /// Each name selects an extra "GcStringDictionaryEN-&lt;name&gt;.xaml" loaded after the
        /// English or identity dictionary; the array is empty, so those loops add nothing.
        /// </summary>
        private string[] _names = new string[] { };

        public void SetCultureOfCurrentThread(string locId)
        {
            // Case-insensitive, so "identity" or "Identity" also selects identity mode.
            bool identityLanguage = locId.Equals(IDENTITY, StringComparison.InvariantCultureIgnoreCase);

            // An empty id skips culture setup, and the dictionary is then chosen from whatever UI
            // culture the thread already has.
            if ((locId.Length > 0) && !identityLanguage)
            {
                // An unrecognised id throws here, before any dictionary is loaded.
                CultureInfo culture = new CultureInfo(locId);
                
                var generalLang = culture.IsNeutralCulture;

                // A neutral culture such as "de" has no region and is rejected with a message box.
                // The thread culture stays unchanged, but a dictionary is still chosen below.
                if (generalLang)
                {
                    View.Show(string.Format(MessageBuilder.BuildMessage("steMessage_Error_NeutralLanguageNotAllowed", "Neutral Languages '{0}' are not allowed. Please use a '{1}' combination."), culture.EnglishName, "<languagecode>-<country/regioncode>"), "Command Line Error");
                }
                else
                {
                    Thread.CurrentThread.CurrentUICulture = culture;
                    // Only the UI culture was changed; the WPF language comes from the formatting
                    // culture. For example, "de-DE" on an en-US machine gives German texts with
                    // en-US number and date formatting.
                    CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
                    if ((currentCulture != null) && (currentCulture.IetfLanguageTag != null))
                    {
                        var xmlLanguage = XmlLanguage.GetLanguage(currentCulture.IetfLanguageTag);
                        // This gives every FrameworkElement this default language. WPF rejects a
                        // second metadata override for the same type, so this can run at most once
                        // per process.
                        FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(xmlLanguage));
                    }
                    else
                    {
                        CS3Trace trc = OBJECT.CS3Trace(this);
                        trc.Error(msg => "Couldn't identify current culture.");
                    }
                }
            }

            // Identity mode returns early so no regular dictionary is merged on top of it.
            if (identityLanguage)
            {
                activateIdentityLanguage();
                return;
            }

            // For example, "de-AT" gives "de" and loads German, while "fr-FR" falls back to
            // English.
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de")
            {
                activateLanguage("de");
            }
            else
            {
                activateLanguage("en");
            }
        }

        private void activateLanguage(string languageId)
        {
            EH eh = new EH(Logging.GetInstance());
            // For example, "de" resolves to GcStringDictionaryDE.xaml inside the
            // GcPL.Library.StringTables assembly.
            Uri uri = new Uri("/GcPL.Library.StringTables;component/GcStringDictionary" + languageId.ToUpper() + ".xaml", UriKind.Relative);

            ResourceDictionary rd = loadResourceDictionary(uri);
            // WPF searches later merged dictionaries first, so keys loaded afterwards override
            // earlier ones.
            Application.Current.Resources.MergedDictionaries.Add(rd);
            SetMessageBuilderSource(rd);

            // The developer texts are loaded separatly for identity language or arbitrary language activation.
            if (languageId == "en")
            {
                foreach (var developerName in _names)
                {
                    activateDeveloperLanguageEN(developerName);
                }
            }
            eh.Exit();
        }

        private void activateDeveloperLanguageEN(string developerName)
        {
            Uri uri = new Uri("/GcPL.Library.StringTables;component/GcStringDictionaryEN-" + developerName + ".xaml", UriKind.Relative);
            ResourceDictionary rd = loadResourceDictionary(uri);
            Application.Current.Resources.MergedDictionaries.Add(rd);
            SetMessageBuilderSource(rd);
        }

        /// <summary>
        /// Associates a ResourceDictionary{key:LocalizationId,value:Text} with a MessageBuilder
        /// </summary>
        /// <param name="rd">ResourceDictionary{key:LocalizationId,value:Text}</param>
        private void SetMessageBuilderSource(ResourceDictionary rd)
        {
            var stringTable = new StringTableDictionary(rd);
            MessageBuilder.RegisterMessageSource(stringTable);
        }

        /// <summary>
        /// Extracted code for loading the ResourceDictionary from a given uri
        /// </summary>
        private ResourceDictionary loadResourceDictionary(Uri uri)
        {
            // LoadComponent throws if the resource is missing; the cast gives null if its root is
            // not a ResourceDictionary.
            return Application.LoadComponent(uri) as ResourceDictionary;
        }

        private void activateIdentityLanguage()
        {
            Uri uri = new Uri("/GcPL.Library.StringTables;component/GcStringDictionaryEN.xaml", UriKind.Relative);
            ResourceDictionary rd = buildIdentityDictionary(uri);
            Application.Current.Resources.MergedDictionaries.Add(rd);
            SetMessageBuilderSource(rd);
            foreach (var developerName in _names)
            {
                activateIdentityDeveloperLanguage(developerName);
            }
        }

        private void activateIdentityDeveloperLanguage(string developerName)
        {
            Uri uri = new Uri("/GcPL.Library.StringTables;component/GcStringDictionaryEN-" + developerName + ".xaml", UriKind.Relative);
            ResourceDictionary rd = buildIdentityDictionary(uri);
            Application.Current.Resources.MergedDictionaries.Add(rd);
            SetMessageBuilderSource(rd);
        }

        /// <summary>
        /// Every string entry becomes key→key, so "steMessage_X" displays as "steMessage_X" and the
        /// UI shows localization ids. Non-string resources are dropped.
        /// </summary>
        private ResourceDictionary buildIdentityDictionary(Uri uri)
        {
            // creating the new dictionary with the resource keys as the values
            var newRd = new ResourceDictionary();
            // after this current resource dictionary will hold the keys of the string resources
            ResourceDictionary resourceDictionary = loadResourceDictionary(uri);
            // we iterate through the resource dictionary
            foreach (DictionaryEntry entry in resourceDictionary)
            {
                // we will not return any other stuff but strings so we only continue with string values
                if (entry.Value.GetType().Equals(typeof(string)))
                {
                    // we add newly created entries of the new resource dictionary with the old keys as the values
                    newRd.Add(entry.Key, entry.Key);
                }
            }
            return newRd;
        }

        /// <summary>
        /// Finds the --Language Command Line Parameter in an ArgumentSet
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static string FindLanguageArgument(string[] args)
        {
            const string DEFAULT = "en-us";

            // A null argument list, like a missing /language: argument, yields "en-us".
            if (args == null) return DEFAULT;
            for (int iArg = 0; iArg < args.Length; iArg++)
            {
                if (args[iArg] != null)
                {
                    // Only the prefix match ignores case; the returned id keeps its original case,
                    // e.g. "/Language:de-DE" returns "de-DE". The first match wins.
                    string arg = args[iArg].ToLower();
                    if (arg.StartsWith(LANGUAGE_TAG))
                    {
                        // A bare "/language:" returns an empty string, which
                        // SetCultureOfCurrentThread treats as no culture.
                        return args[iArg].Substring(LANGUAGE_TAG.Length);
                    }
                }
            }
            return DEFAULT;
        }

        #region constants

        private const string IDENTITY = "IDENTITY";
        private const string LANGUAGE_TAG = "/language:";

        #endregion
    }
}
