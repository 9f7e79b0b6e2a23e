/*
 * Holds two float values, CheckStdConc and CheckStdRD, as a CSLA child object. It stores them as a
 * tagged, versioned binary block or as an XML element. The writers always emit object version 1.
 * The reading constructor also accepts version 0, which carries no values, and throws on any other
 * version. CopyTo updates another instance field by field.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;
using Utils = Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel 
{
    /// <summary>
    /// CheckStdInfo business object.
    /// </summary>
    [Serializable()]
    public class CheckStdInfo : GcBusinessBase<CheckStdInfo>
    {
        #region Business methods

        /// <summary>
        /// The block is the tag string, uint version 1, then CheckStdConc and CheckStdRD as 4-byte
        /// floats, which is the order the reading constructor expects.
        /// </summary>
        public void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CCheckStdInfo]");
            uint objectVersion = 1;
            bw.Write(objectVersion);
            bw.Write(CheckStdConc);
            bw.Write(CheckStdRD);
        }
        public void WriteXml(XElement parent)
        {
            uint objectVersion = 1;

            XElement el = new XElement("CheckStdInfo",
                new XAttribute("ObjectVersion", objectVersion),
                new XAttribute("CheckStdConc", CheckStdConc),
                new XAttribute("CheckStdRD", CheckStdRD));

            parent.Add(el);
        }
        /// <summary>
        /// Assigns a value only when MathEx.FloatCompare reports a difference, so fields that
        /// already match are not written to.
        /// </summary>
        public void CopyTo(CheckStdInfo dest)
        {
            if (Utils.MathEx.FloatCompare(CheckStdConc, dest.CheckStdConc) != 0)
            {
                dest.CheckStdConc = CheckStdConc;
            }
            if (Utils.MathEx.FloatCompare(CheckStdRD, dest.CheckStdRD) != 0)
            {
                dest.CheckStdRD = CheckStdRD;
            }
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Factory method. Creates a new <see cref="CheckStdInfo"/> object.
        /// </summary>
        /// <returns>A new <see cref="CheckStdInfo"/> object.</returns>
        internal static CheckStdInfo NewCheckStdInfo()
        {
            return new CheckStdInfo();
        }

        internal static CheckStdInfo GetCheckStdInfo(BinaryReader br)
        {
            return new CheckStdInfo(br);
        }
        #endregion
        #region Data Access

        // called to create new CheckStdInfo
        private CheckStdInfo(BinaryReader br)
        {
            MarkAsChild();


            // The tag string is read and discarded without being checked.
            EZChromBinaryUtilities.ReadString(br);
            uint objectVersion = br.ReadUInt32();
            switch (objectVersion)
            {
                // A version 0 block has no payload, so both properties keep their defaults and the
                // next bytes belong to whatever follows.
                case 0:
                    {
                        break;
                    }
                case 1:
                    {
                        LoadProperty(CheckStdConcProperty, br.ReadSingle());
                        LoadProperty(CheckStdRDProperty, br.ReadSingle());
                        break;
                    }
                default:
                    {
                        // Any other version has no known layout, so loading stops here instead of
                        // reading misaligned data.
                        throw new Exception("Invalid CCheckStdInfo object version.");
                    }
            }
            // Flags the loaded object as existing rather than new, unlike objects from
            // NewCheckStdInfo.
            MarkOld();
        }
   
        private CheckStdInfo()
        { /* require use of factory method */
            MarkAsChild(); }

        private static readonly PropertyInfo<float> CheckStdConcProperty = RegisterProperty(new PropertyInfo<float> ("CheckStdConc", "CheckStdConc"));
        /// <summary>
        /// Gets or sets the CheckStdConc.
        /// </summary>
        /// <value>The CheckStdConc.</value>
        public float CheckStdConc
        {
            get { return GetProperty(CheckStdConcProperty); }
            set { SetProperty(CheckStdConcProperty, value); }
        }

        private static readonly PropertyInfo<float> CheckStdRDProperty = RegisterProperty(new PropertyInfo<float>("CheckStdRD", "CheckStdRD"));
        /// <summary>
        /// Gets or sets the CheckStdRD.
        /// </summary>
        /// <value>The CheckStdRD.</value>
        public float CheckStdRD
        {
            get { return GetProperty(CheckStdRDProperty); }
            set { SetProperty(CheckStdRDProperty, value); }
        }
        #endregion

    }
}
