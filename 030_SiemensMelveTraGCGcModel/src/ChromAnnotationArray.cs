/*
 * Wraps a ChromAnnotationList so the whole set of annotations can be turned into a byte array or
 * an XML document, and rebuilt from bytes. Serializing writes a tag, version 1 and the item count,
 * then hands each annotation to its own WriteBinary or WriteXml in list order. Reading reverses
 * this by asking ChromAnnotation to read the counted number of entries from the same stream. The
 * inner list is created lazily on first access, so new and loaded arrays share one getter.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using System.IO;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class ChromAnnotationArray : GcBusinessBase<ChromAnnotationArray>
    {
        #region properties
        private static PropertyInfo<ChromAnnotationList> ChromAnnotationListProperty = RegisterProperty<ChromAnnotationList>(new PropertyInfo<ChromAnnotationList>("ChromAnnotationList", "ChromAnnotationList", null));
        public ChromAnnotationList ChromAnnotationList
        {
            get
            {
                // An absent or null field gets an empty list loaded directly, without marking this
                // object changed; later calls return that same list.
                if (!FieldExistsAndIsNotNull(ChromAnnotationListProperty))
                {
                    LoadProperty(ChromAnnotationListProperty, ChromAnnotationList.NewChromAnnotationList());
                }
                return GetProperty(ChromAnnotationListProperty);
            }
        }
        #endregion
        #region export/import

        #region binary
        public byte[] ToByteArray()
        {
            byte[] aByetArray = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // Binary layout: the tag string, a uint version 1 and an int count, then each
                    // annotation's block back to back; the reading constructor expects exactly
                    // this.
                    EZChromBinaryUtilities.WriteString(bw, "[CChromAnnotationArray]");
                    uint m_objVersion = 1;
                    bw.Write(m_objVersion);
                    bw.Write(ChromAnnotationList.Count);
                    foreach (ChromAnnotation chromAnnotation in ChromAnnotationList)
                    {
                        chromAnnotation.WriteBinary(bw);
                    }
                }
                // ToArray runs after the writer has been disposed, which flushes it and closes the
                // stream; a closed MemoryStream still returns its contents.
                aByetArray = ms.ToArray();
            }
            return aByetArray;
        }
        #endregion

        #region xml
        public void SaveXmlFile(string filePath)
        {
            // Uses the connected analyzer's database version when there is one, otherwise the
            // default.
            float dbVersion =  AnalyzerContext.DefaultDatabaseVesrion;
            if (AnalyzerContext.Analyzer != null)
                dbVersion = AnalyzerContext.Analyzer.DbVersion;
            SaveXmlFile(filePath, dbVersion);
        }
        public void SaveXmlFile(string filePath, float dbVersion)
        {
            XElement rootElement = GetXml(dbVersion);
            rootElement.Save(filePath);
        }
        internal void WriteXml(XElement parent, float dbVersion)
        {
            parent.Add(GetXml(dbVersion));
        }
        private XElement GetXml(float dbVersion)
        {
            uint m_objVersion = 1;
            // Size records the count at writing time, and one ChromAnnotation child element per
            // item follows.
            XElement aElement = new XElement("ChromAnnotationArray",
                                        new XAttribute("ObjectVersion", m_objVersion),
                                        new XAttribute("Size", ChromAnnotationList.Count)
                                        );
            foreach (ChromAnnotation chromAnnotation in ChromAnnotationList)
            {
                chromAnnotation.WriteXml(aElement, dbVersion);
            }
            return aElement;
        }
        #endregion
        #endregion
        #region factory methods
        public static ChromAnnotationArray NewChromAnnotationArray()
        {
            return new ChromAnnotationArray();
        }
        public static ChromAnnotationArray GetChromAnnotationArray(BinaryReader br)
        {
            return new ChromAnnotationArray(br);
        }
        public static ChromAnnotationArray GetChromAnnotationArray(byte[] bin)
        {
            ChromAnnotationArray chromAnnotationArray = null;
            // A null buffer yields a null result rather than an empty array.
            if (bin != null)
            {
                using (MemoryStream ms = new MemoryStream(bin))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        chromAnnotationArray = GetChromAnnotationArray(br);
                    }
                }
            }
            return chromAnnotationArray;
        }
        #endregion

        #region constructor
        private ChromAnnotationArray(BinaryReader br)
        {
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br); // "[CChromAnnotationArray]"
            uint objVersion = br.ReadUInt32();
            if (objVersion == 1)
            {
                // The count read here drives the loop, and each annotation consumes its own bytes.
                // A count larger than the entries actually present ends in a read past the end of
                // the stream.
                int size = br.ReadInt32();
                for (int i = 0; i < size; i++)
                {
                    ChromAnnotation chromAnnotation = ChromAnnotation.GetChromAnnotation(br);
                    ChromAnnotationList.Add(chromAnnotation);
                }
                // Marked old only after all items are added, so an array read back counts as
                // stored data.
                MarkOld();
            }
            else
                throw new Exception("Invalid ChromAnnotationArray object version.");
        }
        private ChromAnnotationArray() { MarkAsChild(); }
        #endregion
    }
}
