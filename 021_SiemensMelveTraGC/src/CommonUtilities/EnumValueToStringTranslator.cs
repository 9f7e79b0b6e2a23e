namespace Siemens.MelveTra.GC.CommonUtilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Reflection;

    public static class EnumValueToStringTranslator
    {
        #region ExtensionMethods
        /// <summary>
        /// Resource keys follow steEnum_&lt;EnumTypeName&gt;_&lt;ValueName&gt;.
        /// </summary>
        public static string Translate(this Enum e) {
            return TranslateEnumValue(e);
        }
        #endregion

        #region Translate

        /// <summary>
        /// Translate an enum value to the string as defined in the steEnum_ messages dictionary
        /// </summary>
        /// <remarks>
        /// Enum example:
        ///    public enum TestEnums
        ///    {
        ///        Member1,
        ///        Member2,
        ///        Member3
        ///    }
        ///
        /// Messages dictionary (case will need to match on string):
        ///    Exsisting structure in English and German:
        ///    steEnum_TestEnums_Member1=Member1
        ///    steEnum_TestEnums_Member2=Member2
        ///    steEnum_TestEnums_Member3=Member3
        ///
        ///    New key structure is needed for transletion of Enums to Strings:
        ///    steEnum_&lt;EnumTypeName&gt;_&lt;EnumValue&gt;=Translated String
        ///
        /// Translation:
        /// ending value = translated value of each flags (for Enum w/FlagsAttribute) or value = translated value (for Enum without FlagsAttribute)
        /// </remarks>
        private static string TranslateEnumValue(Enum value) {
            string translatedEnum = null;

            if (value == null) {
                return null;
            }

            Type enumType = value.GetType();
            string stringValue = value.ToString();
            Array enumValues = Enum.GetValues(enumType);
            bool hasFlagsAttribute = Attribute.IsDefined(enumType, typeof(FlagsAttribute));                         // Check for Enum w/FlagsAttribute

            if (hasFlagsAttribute) {
                // Get translation for combination of flag enum values
                StringBuilder sb = new StringBuilder();
                // Flag values are handled as Int32, so enums with values outside that range fail
                // in Convert.ToInt32.
                int integerValue = Convert.ToInt32(value);

                foreach (var val in enumValues) {
                    int nextIntValue = Convert.ToInt32(val);
                    // Each defined non-zero member fully contained in the value is translated, so
                    // composite members are listed alongside their parts; e.g. A=1, B=2, AB=3 with
                    // value 3 yields A, B, AB. A value of 0 yields an empty string.
                    if ((integerValue & nextIntValue) == nextIntValue && nextIntValue != 0) {
                        if (sb.Length > 0) {
                            sb.Append(", ");
                        }
                        string nextIntegerValue = RetrieveTranslatedString(enumType, val.ToString());
                        sb.Append(nextIntegerValue);
                    }
                }

                translatedEnum = sb.ToString();
            }
            else {
                // Get translation for 1 enum value
                translatedEnum = stringValue;//In case translation cannot be found, use existing enum string value.
                for (int numEnumValues = 0; numEnumValues < enumValues.Length; numEnumValues++) {
                    if (enumValues.GetValue(numEnumValues).ToString().Equals(stringValue)) {
                        string translatedString = RetrieveTranslatedString(enumType, stringValue);
                        translatedEnum = translatedString;
                    }
                }
            }

            return translatedEnum;
        }

        public static string RetrieveTranslatedString(Type enumType, string key) {
            string translatedKey = "steEnum_" + enumType.Name + "_" + key;
            return MessageBuilder.BuildMessage(translatedKey);
        }
        #endregion

        #region Convert back

        /// <summary>
        /// Inverse of the translation: the input must equal a translated string exactly, including
        /// case.
        /// </summary>
        public static object ConvertTranslatedStringToEnumValue(Type enumType, string inputString) {
            // If enum type passed in is not Enum, return null
            if (!enumType.IsEnum) {
                return null;
            }

            Array values = Enum.GetValues(enumType);
            bool hasFlagsAttribute = Attribute.IsDefined(enumType, typeof(FlagsAttribute));             // Check for Enum w/FlagsAttribute

            if (!hasFlagsAttribute) {
                // Return Enum without Flags Attribute
                for (int i = 0; i < values.Length; i++) {
                    string enumString = RetrieveTranslatedString(enumType, values.GetValue(i).ToString());
                    if (enumString.Equals(inputString)) {
                        return values.GetValue(i) as Enum;
                    } // end if found string, then stop and return
                }

                // No match on a non-flags enum gives null, not a default value.
                return null;
            } // end if not flags enum


            // if the enum has the flags attribute then continue
            string[] inputVals = inputString.Split(',');
            int returnVal = 0;
            Dictionary<string, int> keyTable = new Dictionary<string, int>();

            foreach (object testVal in values) {
                // This unboxing cast only works for enums whose underlying type is int.
                int intVal = (int)testVal;
                string enumString = RetrieveTranslatedString(enumType, testVal.ToString());
                // Add throws when two members translate to the same text.
                keyTable.Add(enumString, intVal);
            }

            // Unknown parts are ignored, so unrecognised input yields the zero value rather than
            // an error.
            foreach (string inputValue in inputVals) {
                string input = inputValue.Trim();
                if (keyTable.Keys.Contains(input)) {
                    try {
                        returnVal = returnVal | keyTable[input];
                    }
                    catch (Exception) {
                    }
                }
            } // end foreach inputstring values

            return Enum.ToObject(enumType, returnVal);
        }

        /// <summary>
        /// Element order follows Enum.GetValues, which sorts by underlying value, so index i
        /// matches the i-th value.
        /// </summary>
        public static Array EnumTypeToArrayOfTranslatedStrings(Type enumType) {
            // get the enum values in the array
            var enumArray = Enum.GetValues(enumType);

            // make an empty string array the same size as the enum array
            var strArray = Array.CreateInstance(typeof(string), enumArray.Length);

            // for each enum value in the enum array, make a translated string and store it in the corresponding string
            for (int i = 0; i < enumArray.Length; i++) {
                // translate the partial string
                string newString = EnumValueToStringTranslator.RetrieveTranslatedString(enumType, enumArray.GetValue(i).ToString());
                // store it in the same index on the new string array
                strArray.SetValue(newString, i);
            }
            return strArray;
        }

        #endregion
    }
}
