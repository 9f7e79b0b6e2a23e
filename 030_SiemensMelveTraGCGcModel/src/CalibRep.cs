/*
 * Holds one calibration replicate record as a CSLA child object: its Rep value, Used flag, User,
 * DataFileName, SampleID, Date and Status. It moves that record to and from an EZChrom binary
 * stream and an XML element. The layout depends on an objectVersion the caller passes in. Below
 * version 3, Rep is stored as a 4-byte float, and from version 3 as an 8-byte double. Only version
 * 2 and up carry the five fields after Used. The reading constructor must consume the fields in
 * exactly the order WriteBinary writes them, because the stream has no per-field markers.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Utils = Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel 
{
    /// <summary>
    /// CalibRep business object.
    /// </summary>
    [Serializable()]
    public class CalibRep : Siemens.MelveTra.GC.GcModel.ObjectBase.GcBusinessBase<CalibRep>
    {
        #region Business Methods

        /// <summary>
        /// Writes the fields in the fixed order the reading constructor expects. The caller passes
        /// the same objectVersion it wrote into the enclosing list header, so every record in a
        /// block shares one layout.
        /// </summary>
        public void WriteBinary(BinaryWriter bw, uint objectVersion) 
        {
            if (objectVersion < 3)
            {
                // Older layouts hold only a 4-byte float, so the double is narrowed to single
                // precision before it is written.
                bw.Write((float)Rep);
            }
            else
            {
                bw.Write(Rep);
            }
            // Used is stored as a 4-byte int, 1 or 0, not as a one-byte bool; the reader treats
            // any positive value as true.
            bw.Write(Used == true ? 1 : 0);
            // A version 1 record ends after Used; the remaining five fields exist only from
            // version 2 on.
            if      (objectVersion >= 2)
            {
                EZChromBinaryUtilities.WriteString(bw, User);
                EZChromBinaryUtilities.WriteString(bw, DataFileName);
                EZChromBinaryUtilities.WriteString(bw, SampleID);
                // Date is stored as an OLE Automation date, a double counting days, and the reader
                // turns it back with DateTime.FromOADate.
                double d = Date.ToOADate();
                bw.Write(d);
                // The Status enum is stored as its underlying int and cast back to
                // Common.DateValidType on read.
                bw.Write((int)Status);
            }
        }

        public void WriteXml(XElement parent, uint objectVersion)
        {
            // The conditional's type is double, so for versions below 3 the narrowed float is
            // widened back. The attribute therefore holds the rounded value: Rep 0.1 is written as
            // about 0.1000000015.
            XElement el = new XElement("CalibRep", 
                new XAttribute("Rep", objectVersion < 3 ? (float)Rep : Rep), 
                new XAttribute("Used", Used));

            // As in the binary layout, only version 2 and up add the User, DataFileName, SampleID,
            // Date and Status attributes.
            if (objectVersion >= 2)
            {
                el.Add(
                    new XAttribute("User", User),
                    new XAttribute("DataFileName", DataFileName),
                    new XAttribute("SampleID", SampleID),
                    new XAttribute("Date", Date),
                    new XAttribute("Status", Status));
            }

            parent.Add(el);
        }

        /// <summary>
        /// Assigns only the properties whose values differ, so fields that already match are not
        /// written to. Rep is compared with MathEx.DoubleCompare instead of !=, and is assigned
        /// only when that call returns nonzero.
        /// </summary>
        public void CopyTo(CalibRep dest)
        {
            if (Utils.MathEx.DoubleCompare(Rep, dest.Rep) != 0)
            {
                dest.Rep = Rep;
            }
            if (Used != dest.Used)
            {
                dest.Used = Used;
            }
            if (User != dest.User)
            {
                dest.User = User;
            }
            if (DataFileName != dest.DataFileName)
            {
                dest.DataFileName = DataFileName;
            }
            if (SampleID != dest.SampleID)
            {
                dest.SampleID = SampleID;
            }
            if (Date != dest.Date)
            {
                dest.Date = Date;
            }
            if (Status != dest.Status)
            {
                dest.Status = Status;
            }
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Factory method. Creates a new <see cref="CalibRep"/> object.
        /// </summary>
        /// <returns>A new <see cref="CalibRep"/> object.</returns>
        internal static CalibRep NewCalibRep()
        {
            return new CalibRep();
        }

        /// <summary>
        /// Builds a replicate by reading one record from the stream at its current position, using
        /// the version read from the enclosing block header.
        /// </summary>
        internal static CalibRep GetCalibRep(BinaryReader br, uint objectVersion)
        {
            return new CalibRep(br, objectVersion);
        }
        #endregion
        #region Data Access

        // called to create new CalibRep
        private CalibRep(BinaryReader br, uint objectVersion)
        {
            // Marked as a child so that it is handled through its parent list and cannot be saved
            // on its own.
            MarkAsChild();
            double rep = 1.0F;
            // The version decides whether 4 or 8 bytes are read here. Reading the wrong width
            // would shift every later field and record in the stream.
            if (objectVersion < 3)
            {
                rep = br.ReadSingle();
            }
            else
            {
                rep = br.ReadDouble();
            }
            LoadProperty(RepProperty, rep);
            // Any positive int becomes true; zero and negative values become false.
            LoadProperty(UsedProperty, br.ReadInt32() > 0);
            // A version 1 record stops here, so User, DataFileName, SampleID, Date and Status keep
            // their registered defaults.
            if (objectVersion >= 2)
            {
                String str = EZChromBinaryUtilities.ReadString(br);
                LoadProperty(UserProperty, str);
                str = EZChromBinaryUtilities.ReadString(br);
                LoadProperty(DataFileNameProperty, str);
                str = EZChromBinaryUtilities.ReadString(br);
                LoadProperty(SampleIDProperty, str);
                double d = br.ReadDouble();
                DateTime date = DateTime.FromOADate(d);
                LoadProperty(DateProperty, date);
                LoadProperty(StatusProperty, (Common.DateValidType)br.ReadInt32());
            }
            // Flags the loaded object as existing rather than new, unlike the parameterless
            // constructor that NewCalibRep uses.
            MarkOld();
        }
 
        private CalibRep()
        { /* require use of factory method */ 
            MarkAsChild(); }

        /// <summary>
        /// The default Rep of 1.0 applies to objects made by NewCalibRep.
        /// </summary>
        private static PropertyInfo<double> RepProperty = RegisterProperty<double>(new PropertyInfo<double>("Rep", "Rep", 1.0));
        /// <summary>
        /// Gets or sets the Rep.
        /// </summary>
        /// <value>The Rep.</value>
        public double Rep
        {
            get { return GetProperty(RepProperty); }
            set { SetProperty(RepProperty, value); }
        }

        /// <summary>
        /// New replicates start with Used set to true.
        /// </summary>
        private static PropertyInfo<bool> UsedProperty = RegisterProperty<bool>(new PropertyInfo<bool>("Used", "Used", true));
        /// <summary>
        /// Gets or sets the Used.
        /// </summary>
        /// <value>The Used.</value>
        public bool Used
        {
            get { return GetProperty(UsedProperty); }
            set { SetProperty(UsedProperty, value); }
        }

        private static readonly PropertyInfo<string> UserProperty = RegisterProperty(new PropertyInfo<string>("User", "User"));
        /// <summary>
        /// Gets or sets the User.
        /// </summary>
        /// <value>The User.</value>
        public string User
        {
            get { return GetProperty(UserProperty); }
            set { SetProperty(UserProperty, value); }
        }

        private static readonly PropertyInfo<string> DataFileNameProperty = RegisterProperty(new PropertyInfo<string>("DataFileName", "DataFileName"));
        /// <summary>
        /// Gets or sets the DataFileName.
        /// </summary>
        /// <value>The DataFileName.</value>
        public string DataFileName
        {
            get { return GetProperty(DataFileNameProperty); }
            set { SetProperty(DataFileNameProperty, value); }
        }

        private static readonly PropertyInfo<string> SampleIDProperty = RegisterProperty(new PropertyInfo<string>("SampleID", "SampleID"));
        /// <summary>
        /// Gets or sets the SampleID.
        /// </summary>
        /// <value>The SampleID.</value>
        public string SampleID
        {
            get { return GetProperty(SampleIDProperty); }
            set { SetProperty(SampleIDProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> DateProperty = RegisterProperty(new PropertyInfo<DateTime>("Date", "Date", DateTime.FromOADate(0)));
        /// <summary>
        /// Gets or sets the Date.
        /// </summary>
        /// <value>The Date.</value>
        public DateTime Date
        {
            get { return GetProperty(DateProperty); }
            set { SetProperty(DateProperty, value); }
        }

        /// <summary>
        /// New replicates start with Status eInvalid; the registered friendly name is
        /// "DateValidType", not "Status".
        /// </summary>
        private static readonly PropertyInfo<Common.DateValidType> StatusProperty = RegisterProperty(new PropertyInfo<Common.DateValidType>("Status", "DateValidType", Common.DateValidType.eInvalid));
        /// <summary>
        /// Gets or sets the Status.
        /// </summary>
        /// <value>The Status.</value>
        public Common.DateValidType Status
        {
            get { return GetProperty(StatusProperty); }
            set { SetProperty(StatusProperty, value); }
        }

        #endregion

    }
}
