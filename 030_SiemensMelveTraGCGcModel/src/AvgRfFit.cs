using System;
using System.IO;
using System.Xml.Linq;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Calibration struct used to indicate the average fitted slope of AvgRf
    /// </summary>
    [System.Serializable]
    public class AvgRfFit : GcBusinessBase<AvgRfFit>
    {
        /// <summary>
        /// Gets or sets the database version.
        /// </summary>
        /// <value>
        /// The database version.
        /// </value>
        public uint Version
        {
            get { return GetProperty(VersionProperty); }
            set { SetProperty(VersionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the average slope.
        /// </summary>
        /// <value>
        /// The average slope.
        /// </value>
        public double AvgSlope
        {
            get { return GetProperty(AvgSlopeProperty); }
            set { SetProperty(AvgSlopeProperty, value); }
        }

        #region Internal Methods

        /// <summary>
        /// Writes to binary
        /// </summary>
        /// <param name="bw">The BinaryWriter object</param>
        /// <param name="dbVersion">Database version</param>
        public void WriteBinary(BinaryWriter bw, float dbVersion)
        {
            uint version = 2;
            // Database versions from 1.0 through 3.2 inclusive use format 1, which stores the
            // slope as a float; all other versions use format 2 with a double, so the reader must
            // branch on the same stored version.
            if (MathEx.FloatCompare(dbVersion, 1.0f) >= 0 && MathEx.FloatCompare(dbVersion, 3.2f) <= 0)
            {
                version = 1;
            }

            bw.Write(version);
            if (version == 1)
            {
                // Narrowing to float loses precision; for example, 0.1 is written as about
                // 0.100000001.
                bw.Write((float)this.AvgSlope);
            }
            else
            {
                bw.Write(this.AvgSlope);
            }
        }

        /// <summary>
        /// Writes XML
        /// </summary>
        /// <param name="parent">Parent element</param>
        /// <param name="dbVersion">Database version</param>
        public void WriteXml(XElement parent, float dbVersion)
        {
            uint version = 2;
            if (MathEx.FloatCompare(dbVersion, 1.0f) >= 0 && MathEx.FloatCompare(dbVersion, 3.2f) <= 0)
            {
                version = 1;
            }

            // The element name AvfRFFit is written exactly as it stands, and any XML consumer must
            // use the same spelling.
            XElement avgRfFit = new XElement("AvfRFFit");
            avgRfFit.Add(new XAttribute("Version", version));
            // For version 1 the attribute text comes from the float value, so it matches what the
            // binary format 1 holds.
            avgRfFit.Add(new XAttribute("AvgSlope", version == 1 ? (float)this.AvgSlope : this.AvgSlope));
            parent.Add(avgRfFit);
        }

        #endregion

        #region Unused
        /// <summary>
        /// Copies to destination
        /// </summary>
        /// <param name="dest">Destination</param>
        public void CopyTo(AvgRfFit dest)
        {
            if (this.Version != dest.Version)
            {
                dest.Version = this.Version;
            }

            if (MathEx.DoubleCompare(this.AvgSlope, dest.AvgSlope) != 0)
            {
                dest.AvgSlope = this.AvgSlope;
            }
        }
        #endregion

        /// <summary>
        /// Property info for the Version property.
        /// </summary>
        private static PropertyInfo<uint> VersionProperty = RegisterProperty<uint>(c => c.Version, "Version", 2u);

        /// <summary>
        /// Property info for the AvgSlope property.
        /// </summary>
        private static PropertyInfo<double> AvgSlopeProperty = RegisterProperty<double>(c => c.AvgSlope, "AvgSlope", 1.0);

        #region Factory Methods

        /// <summary>
        /// Factory method to create a new instance of AvgRfFit
        /// </summary>
        /// <returns>The new instance.</returns>
        internal static AvgRfFit NewAvgRfFit()
        {
            return new AvgRfFit();
        }

        /// <summary>
        /// Factory method to create a new instance of AvgRfFit retrieved from
        /// the database.
        /// </summary>
        /// <param name="br">Data Reader object</param>
        /// <returns>The loaded instance.</returns>
        internal static AvgRfFit GetAvgRfFit(BinaryReader br)
        {
            return new AvgRfFit(br);
        }

        /// <summary>
        /// Constructor used to create a new instance of AvgRfFit from
        /// the database.
        /// </summary>
        /// <param name="br">Data Reader object</param>
        private AvgRfFit(BinaryReader br)
        {
            MarkAsChild();
            // The stored version is read first and kept in Version; it decides whether a float or
            // a double follows.
            LoadProperty(VersionProperty, br.ReadUInt32()); 
            double avgSlope = 1.0;
            if (this.Version == 1)
            {
                avgSlope = br.ReadSingle();
            }
            else
            {
                avgSlope = br.ReadDouble();
            }

            LoadProperty(AvgSlopeProperty, avgSlope);
            MarkOld();
        }

        /// <summary>
        /// Constructor to create a new instance of type AvgRfFit
        /// </summary>
        private AvgRfFit()
        {
            MarkAsChild();
            // A default instance has Version 2 and AvgSlope 1.0, taken from the property defaults,
            // and is marked old so it does not count as dirty.
            MarkOld();
        }
        #endregion
    }
}
