/*
 * XAML markup extension that supplies the members of an enum type as an array, for use as an
 * ItemsSource. With no filter and definition-order mode it returns Enum.GetValues directly.
 * Otherwise it drops every name that the Filter regular expression matches, may order the
 * remaining names by their translated text, and parses them back into enum values. WPF sets the
 * properties from XAML before it calls ProvideValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Markup;

using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    [MarkupExtensionReturnType(typeof(Object[]))]
    public class EnumValueProviderExtension : MarkupExtension
    {
        public EnumValueProviderExtension()
        {
        }

        public EnumValueProviderExtension(Type enumType)
        {
            this.EnumType = enumType;
        }

        /// <summary>
        /// Lets XAML pass the type as the first positional argument of the extension.
        /// </summary>
        [ConstructorArgument("enumType")]
        public Type EnumType { get; set; }

        /// <summary>
        /// A regular expression. Names that it matches are excluded, not kept.
        /// </summary>
        public string Filter { get; set; }

        public EnumValueProviderSortModes SortMode { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (EnumType == null)
            {
                throw new ArgumentException("The enum type is not set");
            }

            if (Filter == null)
            {
                Filter = string.Empty;
            }

            // A SortMode equal to the enum's zero value is treated as definition order, so a
            // SortMode that is never set counts as definition order too.
            if (SortMode == default(EnumValueProviderSortModes))
            {
                SortMode = EnumValueProviderSortModes.DefinitionOrder;
            }
            if (Filter.Length == 0 && SortMode == EnumValueProviderSortModes.DefinitionOrder)
            {
                // Enum.GetValues orders the members by their underlying numeric value.
                return Enum.GetValues(EnumType);
            }
            else
            {
                Regex regEx = null;
                if (Filter.Length > 0)
                {
                    regEx = new Regex(this.Filter);
                }
                // contains untranslated strings that match the criterias
                string[] untranslatedValues = Enum.GetNames(EnumType);
                List<string> untranslatedAndFilteredValues = new List<string>();

                // first: filter
                foreach (string enumName in untranslatedValues)
                {
                    // Example: with Filter "^None$" a member named None is dropped and all the
                    // others are kept. With no filter every name passes.
                    if (regEx == null || (regEx != null && !regEx.IsMatch(enumName)))
                    {
                        untranslatedAndFilteredValues.Add(enumName);
                    }
                }

                // second: sort
                if (SortMode == EnumValueProviderSortModes.Alphabetical)
                {
                    // calculate values --> keys dictionary to make it easier to resort translated items
                    Dictionary<string, string> untranslatedToTranslatedValues = new Dictionary<string, string>();
                    // Each name is paired with its translated text, for example Red -> Rot and
                    // Blue -> Blau. Sorting the texts gives Blau, Rot, so Blue comes before Red.
                    foreach (string untranslatedEnumName in untranslatedAndFilteredValues)
                    {
                        string translatedEnumName = EnumValueToStringTranslator.RetrieveTranslatedString(EnumType, untranslatedEnumName);
                        untranslatedToTranslatedValues.Add(untranslatedEnumName, translatedEnumName);
                    }
                    
                    // do the sorting
                    List<string> translatedValuesSorted = untranslatedToTranslatedValues.Values.ToList();
                    // Sort uses the default string comparer, which follows the current culture.
                    translatedValuesSorted.Sort();
                    untranslatedAndFilteredValues.Clear();
                    foreach (string translatedValue in translatedValuesSorted)
                    {
                        // Each translated text is mapped back to its enum name, because the result
                        // must hold enum values and not display strings.
                        string untranslatedValue = InverseLookup(untranslatedToTranslatedValues, translatedValue);
                        untranslatedAndFilteredValues.Add(untranslatedValue);
                    }
                }

                // third: construct ret object
                List<object> ret = new List<object>();
                foreach (string untranslatedValue in untranslatedAndFilteredValues)
                {
                    // Every name here came from Enum.GetNames, so each one parses back to a
                    // member.
                    ret.Add(Enum.Parse(EnumType, untranslatedValue));
                }

                return ret.ToArray();
            }
        }

        /// <summary>
        /// Returns the first key whose value equals the given text, or null if no value matches.
        /// </summary>
        private static string InverseLookup(Dictionary<string, string> dictionary, string translated)
        {
            var key =
                (from p in dictionary
                 where p.Value == translated
                 select p.Key).FirstOrDefault();
            return key;
        }
    }
}
