/*
 * Wraps a CheckStdInfoList in a CSLA child object. It writes a block made of a tag string, object
 * version 1 and a count, followed by each CheckStdInfo's own tagged block. The reading constructor
 * parses that same layout. The CheckStdInfoList getter creates the list on first access, so every
 * method can use it without a null check. MarkAllClean and CopyTo pass through to the list, and
 * CopyTo pairs elements by position.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel 
{
    /// <summary>
    /// CheckStdInfoArray business object.
    /// </summary>
    [Serializable()]
    public class CheckStdInfoArray : Siemens.MelveTra.GC.GcModel.ObjectBase.GcBusinessBase<CheckStdInfoArray>
    {
        #region Business methods

        public void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CCheckStdInfoArray]");
            uint objectVersion = 1;
            bw.Write(objectVersion);
            // The count precedes the nested blocks so the reader knows how many CheckStdInfo
            // blocks to read.
            bw.Write(CheckStdInfoList.Count);
            foreach (CheckStdInfo info in CheckStdInfoList)
            {
                info.WriteBinary(bw);
            }
        }

        public void WriteXml(XElement parent)
        {
            uint objectVersion = 1;

            XElement el = new XElement("CheckStdInfoArray",
                new XAttribute("ObjectVersion", objectVersion),
                new XAttribute("Size", CheckStdInfoList.Count));

            foreach (CheckStdInfo info in CheckStdInfoList)
            {
                info.WriteXml(el);
            }

            parent.Add(el);
        }

        public void CopyTo(CheckStdInfoArray dest)
        {
            // Delegates to the list, which pairs elements by index.
            CheckStdInfoList.CopyTo(dest.CheckStdInfoList);
        }
        #endregion
        #region Factory Methods

        /// <summary>
        /// Factory method. Creates a new <see cref="CheckStdInfoArray"/> object.
        /// </summary>
        /// <returns>A new <see cref="CheckStdInfoArray"/> object.</returns>
        internal static CheckStdInfoArray NewCheckStdInfoArray()
        {
            return new CheckStdInfoArray();
        }
        internal static CheckStdInfoArray GetCheckStdInfoArray(BinaryReader br)
        {
            return new CheckStdInfoArray(br);
        }
        #endregion

        #region Overriden Propoerties

        /// <summary>
        /// Cleans the list's objects first, then marks this object old, so the wrapper and its
        /// contents both end up not new and not dirty.
        /// </summary>
        public override void MarkAllClean()
        {
            CheckStdInfoList.MarkAllClean();
            MarkOld();
        }

        #endregion

        #region Data Access
        // called to create new CheckStdInfoArray
        private CheckStdInfoArray(BinaryReader br)
        {
            MarkAsChild();


            // The tag string is read and discarded without being checked.
            EZChromBinaryUtilities.ReadString(br);
            uint objectVersion = br.ReadUInt32();
            switch (objectVersion)
            {
                // A version 0 block has no count and leaves the list empty.
                case 0:
                    {
                        break;
                    }
                case 1:
                    {
                        int count = br.ReadInt32();
                        for (int i = 0; i < count; ++i)
                        {
                            CheckStdInfo info = CheckStdInfo.GetCheckStdInfo(br);
                            // This constructor never loads the list, so the first CheckStdInfoList
                            // access here creates it through the getter.
                            CheckStdInfoList.Add(info);
                        }
                        break;
                    }
                default:
                    {
                        // Any other version has no known layout, so loading stops instead of
                        // misreading the stream.
                        throw new Exception("Invalid CCheckStdInfoArray object version.");
                    }
            }
            MarkOld();
        }
   
        private CheckStdInfoArray()
        { /* require use of factory method */ 
            MarkAsChild();
            LoadProperty(CheckStdInfoListProperty, CheckStdInfoList.NewCheckStdInfoList());
        }

        private static PropertyInfo<CheckStdInfoList> CheckStdInfoListProperty = RegisterProperty<CheckStdInfoList>(new PropertyInfo<CheckStdInfoList>("CheckStdInfoList", "CheckStdInfoList"));
        /// <summary>
        /// Gets the CheckStdInfoList.
        /// </summary>
        /// <value>The CheckStdInfoList.</value>
        public CheckStdInfoList CheckStdInfoList
        {
            get
            {
                // Creates an empty list the first time it is missing, which covers objects built
                // by the reading constructor.
                if (!FieldExistsAndIsNotNull(CheckStdInfoListProperty))
                {
                    LoadProperty(CheckStdInfoListProperty, Siemens.MelveTra.GC.GcModel.CheckStdInfoList.NewCheckStdInfoList());
                }
                return GetProperty(CheckStdInfoListProperty);
            }
        }
        #endregion

    }
}
