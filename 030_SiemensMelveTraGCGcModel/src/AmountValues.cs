/*
 * Holds a sample amount, an internal-standard amount, and three multiplication and three dilution
 * factors for a child object. It moves them to and from a versioned binary layout and an XML
 * element. Reading expects a leading string tag and then a version number: version 1 holds three
 * singles and version 2 holds eight doubles. Both writers choose the version from the database
 * version, so a database below 3.2 gets version 1. That layout drops MultFactor2, MultFactor3 and
 * all dilution factors, and any field the stream does not carry keeps its initializer default.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Csla;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Utils = Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// AmountValues (class).<br/>
    /// </summary>
    [Serializable]
    public class AmountValues : GcBusinessBase<AmountValues>
    {
        private AmountValues()
        {
            MarkAsChild();
        }

        #region Factory
        /// <summary>
        /// Builds a loaded child from the stream and leaves the reader just past this object's
        /// bytes, so the caller can read on.
        /// </summary>
        internal static AmountValues GetAmountValues(BinaryReader br)
        {
            return new AmountValues(br);
        }

        /// <summary>
        /// A new object keeps every factor at 1.0 and ISTDAmount at 0.
        /// </summary>
        internal static AmountValues NewAmountValues()
        {
            return new AmountValues();
        }

        /// <summary>
        /// Defaults of 1.0 stay in place for every factor that a version 1 stream does not carry.
        /// </summary>
        private double SampleAmount = 1.0;
        private double ISTDAmount;
        private double MultFactor1 = 1.0;
        private double MultFactor2 = 1.0;     // V3.2 and higher only
        private double MultFactor3 = 1.0;     // V3.2 and higher only
        private double DilFactor1 = 1.0;  	 // V3.2 and higher only
        private double DilFactor2 = 1.0;     // V3.2 and higher only
        private double DilFactor3 = 1.0;     // V3.2 and higher only


        private AmountValues(BinaryReader br)
        {
            MarkAsChild();
            {
                string  str;

              // The leading tag string is read only to move past it; its text is not compared to
              // anything.
              str = EZChromBinaryUtilities.ReadString (br);

              uint    nAmtObjVersion;
              nAmtObjVersion = br.ReadUInt32();

              // Any version other than 1 or 2 stops the read with an exception, and the reader is
              // left partly advanced.
              if (nAmtObjVersion != 2   &&  nAmtObjVersion != 1)
                 throw new System.Exception("Invalid AmountValues object version.");

              if (nAmtObjVersion == 2)
                 SampleAmount = br.ReadDouble();

              else
                 SampleAmount = br.ReadSingle();          // Version 1

              if (nAmtObjVersion == 2)
                 ISTDAmount = br.ReadDouble();

              else
                 ISTDAmount = br.ReadSingle();          // Version 1

              // Version 2 carries all three multiplication and dilution factors. Version 1 carries
              // only MultFactor1, so the other five stay at 1.0.
              if (nAmtObjVersion == 2)
              {
                 MultFactor1 = br.ReadDouble();
                 MultFactor2 = br.ReadDouble();
                 MultFactor3 = br.ReadDouble();
  
                 DilFactor1 = br.ReadDouble();
                 DilFactor2 = br.ReadDouble();
                 DilFactor3 = br.ReadDouble();
              }

              else
              {
                 MultFactor1 = br.ReadSingle();         // Version 1
              }

          // Marks the object as existing and unchanged, because it was loaded rather than newly
          // created.
          MarkOld();
        }
    }
        #endregion


    #region Binary
        /// <summary>
        /// Writes exactly the layout that the BinaryReader constructor reads, tag string first, so
        /// the two must change together.
        /// </summary>
        public void WriteBinary(BinaryWriter bw, float dbVersion)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CAmountValues]");
            uint amtObjVersion = 2;
            // With the usual negative-means-less result of FloatCompare, a dbVersion of 3.1 gives
            // version 1 and the default 5.2 gives version 2.
            if (Utils.MathEx.FloatCompare(dbVersion, 3.2f) < 0)
                amtObjVersion = 1;

            bw.Write(amtObjVersion);
            if (amtObjVersion == 2)
            {
                bw.Write(SampleAmount);                            // binary
                bw.Write(ISTDAmount);                          // binary

                bw.Write(MultFactor1);                            // binary
                bw.Write(MultFactor2);                            // binary
                bw.Write(MultFactor3);                            // binary

                bw.Write(DilFactor1);                              // binary
                bw.Write(DilFactor2);                              // binary
                bw.Write(DilFactor3);                              // binary
            }

            else // Version 1
            {
                // Casting to float narrows precision. The factors left out here come back as 1.0
                // when the object is read again.
                bw.Write((float)SampleAmount);                             // binary
                bw.Write((float)ISTDAmount);                           // binary
                bw.Write((float)MultFactor1);                             // binary
            }
        }
        #endregion
        
    #region Xml
        /// <summary>
        /// Appends an AmountValues element to parent, with ObjectVersion chosen by the same 3.2
        /// threshold as WriteBinary.
        /// </summary>
        public void WriteXml(XElement parent, float dbVersion)
        {
            uint amtObjVersion = 2;
            if (Utils.MathEx.FloatCompare(dbVersion, 3.2f) < 0)
                amtObjVersion = 1;

            XElement amountValuesx = new XElement("AmountValues",
                    new XAttribute("ObjectVersion", amtObjVersion));
            if (amtObjVersion == 2)
            {
                amountValuesx.Add(new XAttribute("SampleAmount", SampleAmount));
                amountValuesx.Add(new XAttribute("ISTDAmount", ISTDAmount));
                amountValuesx.Add(new XAttribute("MultFactor1", this.MultFactor1));
                amountValuesx.Add(new XAttribute("MultFactor2", this.MultFactor2));
                amountValuesx.Add(new XAttribute("MultFactor3", this.MultFactor3));
                amountValuesx.Add(new XAttribute("DilFactor1", this.DilFactor1));
                amountValuesx.Add(new XAttribute("DilFactor2", this.DilFactor2));
                amountValuesx.Add(new XAttribute("DilFactor3", this.DilFactor3));
            }
            else // Version 1
            {
                // The values are cast to float first, so the attributes hold single-precision
                // values as a version 1 layout would.
                amountValuesx.Add(new XAttribute("SampleAmount", (float)SampleAmount));
                amountValuesx.Add(new XAttribute("ISTDAmount", (float)ISTDAmount));
                amountValuesx.Add(new XAttribute("MultFactor1", (float)this.MultFactor1));
            }

            parent.Add(amountValuesx);
        }
        #endregion

    }

}
