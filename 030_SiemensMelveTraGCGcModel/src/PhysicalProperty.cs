using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Provides methods to lookup molecular weight and boiling point for a given compound.
    /// </summary>
    [Serializable]
    public static class PhysicalProperty
    {
        private static Dictionary<string, string> _propertyName;
        private static Dictionary<string, PropertySet> _property;
        private static Dictionary<string, PropertySet> _nameMap;
        private static Dictionary<string, PropertySet> _tmpNameMap;
        private static List<string> _nameList;
        private static SortedList<string, string> _normalizedNameList;

        /// <summary>
        /// Lookup table for properties, mapped to name in file
        /// </summary>
        private static Dictionary<string, string> PropertyName
        {
            get
            {
                if (_propertyName == null)
                {
                    ReadFile();
                }

                return _propertyName;
            }
        }

        /// <summary>
        /// Lookup table of properties for each compound, mapped by the compound's key
        /// </summary>
        private static Dictionary<string, PropertySet> Property
        {
            get
            {
                if (_property == null)
                {
                    ReadFile();
                }

                return _property;
            }
        }

        /// <summary>
        /// Lookup table of properties for each compound, mapped by any name listed in it's entry
        /// </summary>        
        public static Dictionary<string, PropertySet> NameMap
        {
            get
            {
                if (_nameMap == null)
                {
                    ReadFile();
                }

                return _nameMap;
            }
        }

        /// <summary>
        /// Lookup table of properties for each compound, mapped by any name listed in it's entry
        /// </summary>        
        private static Dictionary<string, PropertySet> TmpNameMap
        {
            get
            {
                if (_tmpNameMap == null)
                {
                    ReadFile();
                }

                return _tmpNameMap;
            }
        }

        /// <summary>
        /// List of all names
        /// </summary> 
        public static List<string> NameList
        {
            get
            {
                if (_nameList == null)
                {
                    ReadFile();
                }

                return _nameList;
            }
        }

        /// <summary>
        /// List of all compounds, the key is the original name, the value is the normalized name
        /// </summary>
        public static SortedList<string, string> NormalizedNameList
        {
            get
            {
                if (_normalizedNameList == null)
                {
                    ReadFile();
                }

                return _normalizedNameList;
            }
        }

        /// <summary>
        /// Gets the value of the given property for a given compound.
        /// </summary>
        /// <param name="propertyType">The proprty type</param>
        /// <param name="name">The name of the compound.</param>
        /// <param name="value">The property value of the compound.</param>
        /// <returns>A bool indicating if the lookup was successful or not.</returns>
        public static bool GetValue(PropertyType propertyType, string name, out double value)
        {
            switch (propertyType)
            {
                case PropertyType.MolWeight:
                    return GetMolWeight(name, out value);
                case PropertyType.BoilingPoint:
                    return GetBoilingPoint(name, out value);
                case PropertyType.RelDensity:
                    return GetRelDensity(name, out value);
                default:
                    value = 0.0;
                    return false;
            }
        }

        /// <summary>
        /// Gets the molecular weight for a given compound.
        /// </summary>
        /// <param name="name">The name of the compound.</param>
        /// <param name="molWeight">The molecular weight of the compound.</param>
        /// <returns>A bool indicating if the lookup was successful or not.</returns>
        public static bool GetMolWeight(string name, out double molWeight)
        {
            // Zero means "not known", so only a strictly positive molecular weight reports
            // success.
            molWeight = 0.0;

            PropertySet set = LookupSet(name);
            if (set != null)
            {
                molWeight = set.MolWeight;
                return molWeight > 0.0;
            }

            return false;
        }

        /// <summary>
        /// Gets the boiling point for a given compound.
        /// </summary>
        /// <param name="name">The name of the compound.</param>
        /// <param name="boilingPoint">The boiling point of the compound.</param>
        /// <returns>A bool indicating if the lookup was successful or not.</returns>
        public static bool GetBoilingPoint(string name, out double boilingPoint)
        {
            // -300.0 is the "no boiling point" sentinel, matching the default in ReadCompound; a
            // value at or below it counts as a failed lookup.
            boilingPoint = -300.0;

            PropertySet set = LookupSet(name);
            if (set != null)
            {
                boilingPoint = set.BoilingPoint;
                return boilingPoint > -300.0;
            }

            return false;
        }

        /// <summary>
        /// Gets the relative density for a given compound.
        /// </summary>
        /// <param name="name">The name of the compound.</param>
        /// <param name="relDensity">The relative density of the compound.</param>
        /// <returns>A bool indicating if the lookup was successful or not.</returns>
        public static bool GetRelDensity(string name, out double relDensity)
        {
            // Zero means "not known", so only a strictly positive relative density reports
            // success.
            relDensity = 0.0;

            PropertySet set = LookupSet(name);
            if (set != null)
            {
                relDensity = set.RelDensity;
                return relDensity > 0.0;
            }

            return false;
        }

        /// <summary>
        /// Gets the carbon number, if possible, for a given compound.
        /// </summary>
        /// <param name="name">The name of the compound.</param>
        /// <param name="carbonNumber">The carbon number for a
        /// compound identified as a normal paraffin</param>
        /// <returns>A bool indicating if the lookup was successful or not.</returns>
        public static bool GetNormalParaffin(string name, out int carbonNumber)
        {
            carbonNumber = 0;

            PropertySet set = LookupSet(name);
            if (set != null)
            {
                //If this is a normal paraffin and we have molweight, derive the carbon number.
                if (!set.NormalParaffin)
                {
                    return false;
                }

                double molweight = set.MolWeight;
                if (molweight <= 0.0)
                {
                    return false;
                }

                const double carbon_weight = 12.011;
                const double hydrogen_weight = 1.0079;
                // Rounds (MW - 2H) / (C + 2H) to the nearest integer, following CnH2n+2. For
                // n-hexane, MW 86.18 gives (86.18 - 2.0158) / 14.0268 = 6.0002, so carbon number
                // 6.
                carbonNumber = (int)Math.Floor(

                    ((molweight - (2.0 * hydrogen_weight)) /
                        (carbon_weight + (2.0 * hydrogen_weight))) + 0.5);

                // A molecular weight below about 9 rounds to zero, which is reported as failure.
                return carbonNumber > 0.0;
            }

            return false;
        }

        /// <summary>
        /// Reads in database file
        /// </summary>
        private static void ReadFile()
        {
            var pathUri = new Uri(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase));
            string file = Path.Combine(pathUri.LocalPath, "PhysicalProperty.txt");
            // If the file is missing, the backing fields stay null and every property getter calls
            // ReadFile again on each access, and NameMap returns null.
            if (File.Exists(file))
            {
                var values = new List<string>();
                using (var readstream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (var reader = new StreamReader(readstream, Encoding.UTF8))
                    {
                        _propertyName = new Dictionary<string, string>();
                        _property = new Dictionary<string, PropertySet>();
                        _tmpNameMap = new Dictionary<string, PropertySet>();

                        // Blank lines and lines starting with '#' are dropped before parsing, so
                        // section indices below refer only to meaningful lines.
                        while (reader.Peek() >= 0)
                        {
                            string line = reader.ReadLine();
                            line = line.Trim();
                            if (!string.IsNullOrEmpty(line) && (line[0] != '#'))
                            {
                                values.Add(line);
                            }
                        }
                    }
                }

                int i = 0;
                // Lines before the first [header] are ignored. If no header exists at all, the
                // name lists and _nameMap stay null.
                if (FindHeader(values, ref i))
                {
                    int start = i;
                    while (i < values.Count)
                    {
                        // Step past the current header before searching for the next one; i ends
                        // at values.Count for the last section, so i - 1 is always its last line.
                        i++;
                        FindHeader(values, ref i);
                        if (start < i)
                        {
                            string key = values[start];
                            {
                                key = RemoveBrackets(key);
                                if (key.Equals("KEY", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // The [KEY] section holds only the property-name table; start
                                    // + 1 skips its header line.
                                    ReadKey(values, start + 1, i - 1);
                                }
                                else
                                {
                                    // ReadCompound gets the header line itself because it takes
                                    // the CAS key from it.
                                    ReadCompound(values, start, i - 1);
                                }
                                start = i;
                            }
                        }
                    }

                    _nameList = new List<string>();
                    _normalizedNameList = new SortedList<string, string>();
                    _nameMap = new Dictionary<string, PropertySet>();
                    // Names are walked in ordinal-sorted order. When two raw names normalize to
                    // the same string, the later one in that order wins in _nameMap.
                    foreach (var name in _tmpNameMap.Keys.OrderBy(p => p))
                    {
                        _nameList.Add(name);
                        string normalized = NormalizeName(name);
                        // SortedList.Add throws on a duplicate key, but keys come from the
                        // dictionary's unique keys, so each raw name appears once.
                        _normalizedNameList.Add(name, normalized);
                        var set = _tmpNameMap[name];
                        _nameMap[normalized] = set;
                    }
                    _nameList = _nameList.OrderBy(p => p).ToList();
                    // _tmpNameMap is only a staging map keyed by raw names; lookups use _nameMap,
                    // which is keyed by normalized names.
                    _tmpNameMap.Clear();
                }
            }
        }

        /// <summary>
        /// Finds a compound's dictionary entry (ignoring case)
        /// </summary>
        /// <param name="name">The name of the compound.</param>
        private static PropertySet LookupSet(string name)
        {
            PropertySet set = null;

            if (!string.IsNullOrEmpty(name))
            {
                //Normalize name for lookup.
                string normalizedName = NormalizeName(name);
                // The lookup key must be normalized the same way ReadFile built NameMap, otherwise
                // case or punctuation variants will miss.
                var nameMap = NameMap;
                if (nameMap != null && nameMap.ContainsKey(normalizedName))
                {
                    set = nameMap[normalizedName];
                }
            }

            return set;
        }

        /// <summary>
        /// Takes a list of strings and finds the next header
        /// </summary>
        /// <param name="lineList"></param>
        /// <param name="idx"></param>
        /// <returns></returns>
        private static bool FindHeader(List<string> lineList, ref int idx)
        {
            while (idx < lineList.Count())
            {
                if (IsKey(lineList[idx]))
                {
                    return true;
                }
                idx += 1;
            }

            return false;
        }

        /// <summary>
        /// Takes a line and determines if it's a key
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private static bool IsKey(string line)
        {
            // Needs at least "[" + one character + "]"; this also guarantees RemoveBrackets never
            // yields a negative Substring length.
            if (line.Length < 3)
            {
                return false;
            }

            if ((line[0] == '[') && (line[line.Length - 1] == ']'))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Takes a line and removes the brackets ([,])
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private static string RemoveBrackets(string line)
        {
            return line.Substring(1, line.Length - 2);
        }

        /// <summary>
        /// Reads key section
        /// </summary>
        /// <param name="lineList"></param>
        /// <param name="startIdx"></param>
        /// <param name="endIdx"></param>
        private static void ReadKey(List<string> lineList, int startIdx, int endIdx)
        {
            for (int i = startIdx; i <= endIdx; i++)
            {
                // Split on every '=' means a value containing '=' is cut at its first '='; only
                // nameVals[1] is used.
                string[] nameVals = lineList[i].Split('=');

                if (nameVals.Length >= 2 && !string.IsNullOrEmpty(nameVals[0]) && !string.IsNullOrEmpty(nameVals[1]))
                {
                    string setting = nameVals[0];
                    // Setting names are matched case-sensitively here, unlike the [KEY] header
                    // check, which ignores case.
                    switch (setting)
                    {
                        case "KEY":
                            _propertyName["KEY"] = nameVals[1];
                            break;
                        case "NAME":
                            _propertyName["NAME"] = nameVals[1];
                            break;
                        case "MOLWEIGHT":
                            _propertyName["MOLWEIGHT"] = nameVals[1];
                            break;
                        case "BOILINGPOINT":
                            _propertyName["BOILINGPOINT"] = nameVals[1];
                            break;
                        case "RELDENSITY":
                            _propertyName["RELDENSITY"] = nameVals[1];
                            break;
                        case "NPARAFFIN":
                            _propertyName["NPARAFFIN"] = nameVals[1];
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads a compound's section
        /// </summary>
        /// <param name="lineList"></param>
        /// <param name="startIdx"></param>
        /// <param name="endIdx"></param>
        private static void ReadCompound(List<string> lineList, int startIdx, int endIdx)
        {
            List<string> names = new List<string>();
            double molWeight = 0.0;
            double boilingPoint = -300.0;
            double relDensity = 0.0;
            bool normalParaffin = false;

            //Grab compound's CAS 
            string cas = lineList[startIdx];
            cas = RemoveBrackets(cas);

            //Try to use existing set if it exists
            PropertySet set = null;
            // A CAS number that appears in several sections is merged: earlier values are the
            // defaults, and later sections add names and override properties.
            if (_property.ContainsKey(cas))
            {
                set = _property[cas];
                names = set.Names.ToList();
                molWeight = set.MolWeight;
                boilingPoint = set.BoilingPoint;
                relDensity = set.RelDensity;
                normalParaffin = set.NormalParaffin;
            }

            //Go through remaining lines and get properties
            for (int i = startIdx + 1; i <= endIdx; i++)
            {
                string[] nameVals = lineList[i].Split('=');
                if (nameVals.Length >= 2 && !string.IsNullOrEmpty(nameVals[0]) && !string.IsNullOrEmpty(nameVals[1]))
                {
                    string setting = nameVals[0];
                    switch (setting)
                    {
                        case "NAME":
                            names.Add(nameVals[1]);
                            break;
                        case "MOLWEIGHT":
                            try
                            {
                                // NumberStyles.Any with invariant culture accepts '.' decimals
                                // regardless of machine locale; a parse failure leaves the
                                // previous value.
                                molWeight = double.Parse(nameVals[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                            }

                            break;
                        case "BOILINGPOINT":
                            try
                            {
                                boilingPoint = double.Parse(nameVals[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                            }

                            break;
                        case "RELDENSITY":
                            try
                            {
                                relDensity = double.Parse(nameVals[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                            }

                            break;
                        case "NPARAFFIN":
                            int carbonnumber = 0;
                            try
                            {
                                // Parsed with the current culture; an invalid value leaves 0,
                                // which clears the flag even if an earlier section set it.
                                carbonnumber = int.Parse(nameVals[1]);
                            }
                            catch
                            {
                            }

                            normalParaffin = carbonnumber > 0;

                            break;
                    }
                }
            }

            //Make sure we have all the values we need
            if (string.IsNullOrEmpty(cas) || names.Count < 1 ||
                (
                    (MathEx.DoubleCompare(molWeight, 0.0) <= 0) &&
                    (MathEx.DoubleCompare(boilingPoint, -300.0) <= 0) &&
                    (MathEx.DoubleCompare(relDensity, 0.0) <= 0)
                )
            )
            {
                return;
            }

            //Create property and add lookups
            if (set == null)
            {
                set = new PropertySet(cas, names.ToArray(), molWeight, boilingPoint, relDensity, normalParaffin);
                _property[cas] = set;
            }
            else
            {
                set.Names = names.ToArray();
                set.MolWeight = molWeight;
                set.BoilingPoint = boilingPoint;
                set.RelDensity = relDensity;
                set.NormalParaffin = normalParaffin;
            }

            foreach (var propertyName in names)
            {
                // A name already mapped to another CAS is reassigned to this set, so the last
                // section listing a name owns it.
                _tmpNameMap[propertyName] = set;
            }
        }

        /// <summary>
        /// Method to normalize and trim a given compound name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string NormalizeName(string name)
        {
            // Space and punctuation are stripped so that e.g. "n-Hexane" and "N HEXANE" both
            // become "nhexane". Parentheses, commas, periods and brackets are kept.
            const string token = " `~!@#$%^&*-_=+{}\\|;:\"<>/?";

            var value = new StringBuilder();
            foreach (char n in name)
            {
                if (!token.Contains(n))
                {
                    value.Append(n);
                }
            }

            return value.ToString().ToLower();
        }
    }
}
