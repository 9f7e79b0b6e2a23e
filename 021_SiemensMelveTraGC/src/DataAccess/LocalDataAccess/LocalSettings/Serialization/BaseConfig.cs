/*
 * Defines the XML shape of the dynamic settings files: a versioned root that holds named sections,
 * each holding settings with a name, a value and a timestamp. AddEnty groups entries under their
 * section, creating the section when needed. Sort orders sections and the entries in each section
 * by name before writing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Siemens.MelveTra.GC.DataAccess.LocalDataAccess.LocalSettings.Serialization
{
    [XmlType("setting")]
    [Serializable]
    public class Entry
    {
        [XmlAttribute("name")]
        public string Id;
        /// <summary>
        /// Declared as object, so XmlSerializer can write and read only value types it was told
        /// about, which is what the extra types passed to it are for.
        /// </summary>
        public object Value;
        [XmlAttribute("timestamp")]
        public DateTime LastTimeRead;

        public override string ToString()
        {
            return "setting " + Id + ": " + Value.ToString();
        }
    }

    [XmlType("dynamicSettingSection")]
    [Serializable]
    public class Section
    {
        [XmlAttribute("name")]
        public string SectionName;
        [XmlArray("settings")]
        public List<Entry> ConfigEntries = new List<Entry>();

        private static int CompareEntries(Entry a, Entry b)
        {
            // string.CompareTo compares with the current culture's rules, so the sort order
            // follows that culture.
            return a.Id.CompareTo(b.Id);
        }

        public void Sort()
        {
            ConfigEntries.Sort(CompareEntries);
        }

        public override string ToString()
        {
            return "dynamicSettingSection " + SectionName + "(" + ConfigEntries.Count + ")";
        }
    }

    [Serializable]
    public class XmlConfig
    {
        [XmlAttribute("version")]
        public string Version;
        [XmlArray("dynamicSettings")]
        public List<Section> Sections = new List<Section>();

        public void AddEnty(string SectionName, string Id, object Value, DateTime timestamp)
        {
            Section section = null;
            // The whole list is searched each time and the last section with a matching name is
            // the one used.
            foreach (Section aSection in Sections)
            {
                if (aSection.SectionName.Equals(SectionName))
                {
                    section = aSection;
                }
            }

            // A section name seen for the first time starts a new section at the end of the list.
            if (section == null)
            {
                section = new Section();
                section.SectionName = SectionName;
                Sections.Add(section);
            }

            Entry entry = new Entry();
            entry.Id = Id;
            entry.Value = Value;
            entry.LastTimeRead = timestamp;
            section.ConfigEntries.Add(entry);
        }

        private static int CompareSections(Section a, Section b)
        {
            return a.SectionName.CompareTo(b.SectionName);
        }

        public void Sort()
        {
            // Sections and their entries are reordered in place; this changes only their order in
            // the file, not their content.
            Sections.Sort(CompareSections);
            foreach (Section section in Sections)
            {
                section.Sort();
            }
        }
    }
}
