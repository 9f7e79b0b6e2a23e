using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Represens the chromatogram traces for a Run object. This object is a list of Chromatogram objects. 
    /// Per the requirements, these chromatograms should be arranged in order by how they are displayed on the chromatography station:  Primary, Secondary.
    /// </summary>
    [Serializable]
    public class ChromatogramList : GcBusinessListBase<ChromatogramList, Chromatogram>
    {
        /// <summary>
        /// Save object as XML element, ordered by detector ID.
        /// </summary>
        /// <param name="parent"></param>
        public void WriteXml(XElement parent, float dbVersion)
        {
            // Size counts every chromatogram, including any that share a detector id with another.
            XElement xcList = new XElement("ChromatogramList", new XAttribute("Size", this.Count));

            foreach (int  detectorId in GetDetectorIdSortedList())
            {
                // If two chromatograms share a detector id, the first one found is written for
                // each occurrence of that id, so it is written twice and the other is never
                // written.
                Chromatogram chrome = this.FirstOrDefault(p => p.DetectorId == detectorId);
                chrome.WriteXml(xcList, dbVersion);
            }
            parent.Add(xcList);
        }

        /// <summary>
        /// Return detecor ID list of comrtmatogram object
        /// </summary>
        /// <returns></returns>
        public List<int> GetDetectorIdSortedList()
        {
            // key ordered list
            List<int> list = new List<int>(Count);

            foreach (Chromatogram chrome in this)
            {
                list.Add(chrome.DetectorId);
            }

            // The ids are sorted in ascending numeric order, which sets the XML order independent
            // of the list's own order.
            list.Sort();

            return list;
        }

        #region Factory Methods

        /// <summary>
        /// Creates a default chromatogram list object
        /// </summary>
        /// <returns>ChromatogramList object</returns>
        public static ChromatogramList NewChromatogramList()
        {
            // Unlike the other list factories, this one is public.
            return new ChromatogramList();
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Private constructor for ChromatogramList object
        /// </summary>
        private ChromatogramList()
        {
            // force value to be false
            MarkAsChild();
            // no need construct other sub-objects because GcBusinessListBase has nothig new.
        }

        #endregion
    }
}
