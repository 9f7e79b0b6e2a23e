/*
 * Stores Points pairs of measured and known values together with Points-1 slope and intercept
 * pairs, and writes them to the EZChrom binary stream or to XML. Both writers derive a format
 * version from the database version, using 4-byte floats for version 1 and doubles otherwise. The
 * binary constructor reads the version from the stream and uses it to choose the size of each
 * read. Slope and Intcpt fill themselves with defaults when unset, and CopyTo relies on this by
 * copying Points before it compares the lists.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class PointToPointFit : ObjectBase.GcBusinessBase<PointToPointFit>
    {
        #region Properties

        /// <summary>
        /// Defaults to 2. The binary constructor overwrites it with the stored version, but the
        /// writers ignore it and compute their own version from dbVersion.
        /// </summary>
        private static PropertyInfo<uint> VersionProperty = RegisterProperty<uint>(new PropertyInfo<uint>("Version", "Version", 2));
        public uint Version
        {
            get { return GetProperty(VersionProperty); }
            set { SetProperty(VersionProperty, value); }
        }

        /// <summary>
        /// This is the number of Meas and Known pairs; a value of zero or less means no values are
        /// written, and the binary constructor leaves the lists null.
        /// </summary>
        private static PropertyInfo<int> PointsProperty = RegisterProperty<int>(new PropertyInfo<int>("Points", "Points", 0));
        public int Points
        {
            get { return GetProperty(PointsProperty); }
            set { SetProperty(PointsProperty, value); }
        }

        /// <summary>
        /// Stays null until it is set or read from a stream with positive Points; the writers index
        /// it from 0 to Points-1, so it must hold at least Points values.
        /// </summary>
        private static PropertyInfo<List<double>> MeasProperty = RegisterProperty<List<double>>(new PropertyInfo<List<double>>("Meas", "Meas", null));
        public List<double> Meas
        {
            get { return GetProperty(MeasProperty); }
            set { SetProperty(MeasProperty, value); }
        }

        private static PropertyInfo<List<double>> KnownProperty = RegisterProperty<List<double>>(new PropertyInfo<List<double>>("Known", "Known", null));
        public List<double> Known
        {
            get { return GetProperty(KnownProperty); }
            set { SetProperty(KnownProperty, value); }
        }

        private static PropertyInfo<List<double>> SlopeProperty = RegisterProperty<List<double>>(new PropertyInfo<List<double>>("Slope", "Slope", null));
        public List<double> Slope
        {
            get
            {
                var result = GetProperty(SlopeProperty);
                // When no list is stored and Points is positive, a list of Points-1 slopes of 1.0
                // is built and loaded without marking a change; for Points 3 that gives [1.0,
                // 1.0].
                if (result == null && Points > 0)
                {
                    result = new List<double>(Points);
                    for (int i=0; i < Points-1; i++)
                        result.Add(1.0);
                    LoadProperty(SlopeProperty, result);
                }
                return result;
            }
            set { SetProperty(SlopeProperty, value); }
        }

        private static PropertyInfo<List<double>> IntcptProperty = RegisterProperty<List<double>>(new PropertyInfo<List<double>>("Intcpt", "Intcpt", null));
        public List<double> Intcpt
        {
            get
            {
                var result = GetProperty(IntcptProperty);
                // Works the same lazy way as Slope but uses intercepts of 0.0, so Points 3 gives
                // [0.0, 0.0]; when Points is 0 or less the getter returns null.
                if (result == null && Points > 0)
                {
                    result = new List<double>(Points);
                    for (int i = 0; i < Points - 1; i++)
                        result.Add(0.0);
                    LoadProperty(IntcptProperty, result);
                }
                return result;
            }
            set { SetProperty(IntcptProperty, value); }
        }

        #endregion

        #region EZChromFormat Output
        
        public void WriteBinary(BinaryWriter bw, float dbVersion)
        {
            // Version 1 is used for database versions from 1.0 through 3.2 inclusive and version 2
            // otherwise; for example 2.5 gives 1 and 4.0 gives 2.
            uint writeVersion = 2;
            if (dbVersion.FloatCompare(1.0f) >= 0 && dbVersion.FloatCompare(3.2f) <= 0)
                writeVersion = 1;
            // Only the version and the count are written, with no marker string, which matches
            // what the binary constructor reads first.
            bw.Write(writeVersion);
            bw.Write(Points);
            if (Points > 0)
            {
                // Measured and known values are interleaved for each point, and every pair is
                // written before any slope data.
                for (int i = 0; i < Points; i++)
                {
                    if (writeVersion == 1)
                    {
                        bw.Write((float)Meas[i]);
                        bw.Write((float)Known[i]);
                    }
                    else
                    {
                        bw.Write(Meas[i]);
                        bw.Write(Known[i]);
                    }
                }
                // Slope and Intcpt are read through their getters, so lists that were never set
                // are written as the 1.0 and 0.0 defaults; with Points 1 this loop writes nothing.
                for (int i=0; i < Points-1; i++)
                {
                    if (writeVersion == 1)
                    {
                        bw.Write((float)Slope[i]);
                        bw.Write((float)Intcpt[i]);
                    }
                    else
                    {
                        bw.Write(Slope[i]);
                        bw.Write(Intcpt[i]);
                    }
                }
            }
        }

        #endregion

        #region .Net File Save Utils

        public void WriteXml(XElement parent, float dbVersion)
        {
            uint writeVersion = 2;
            if (dbVersion.FloatCompare(1.0f) >= 0 && dbVersion.FloatCompare(3.2f) <= 0)
                writeVersion = 1;
            // The Version attribute carries the computed writeVersion, not the Version property.
            XElement p2pf = new XElement("PointToPointFit",
                new XAttribute("Version", writeVersion),
                new XAttribute("Points", Points));
            if (Points > 0)
            {
                // Each value becomes its own child element named by its index, so Points 2
                // produces Meas-0, Known-0, Meas-1, Known-1, then Slope-0 and Intcpt-0.
                for (int i=0; i < Points; i++)
                {
                    // In version 1 the values pass through float, so they are rounded before they
                    // become element text.
                    if (writeVersion == 1)
                        p2pf.Add(new XElement("Meas-" + i, (float)Meas[i]),
                            new XElement("Known-" + i, (float)Known[i]));
                    else
                        p2pf.Add(new XElement("Meas-" + i, Meas[i]),
                            new XElement("Known-" + i, Known[i]));
                }
                for (int i=0; i < Points-1; i++)
                {
                    if (writeVersion == 1)
                        p2pf.Add(new XElement("Slope-" + i, (float)Slope[i]),
                            new XElement("Intcpt-" + i, (float)Intcpt[i]));
                    else
                        p2pf.Add(new XElement("Slope-" + i, Slope[i]),
                            new XElement("Intcpt-" + i, Intcpt[i]));
                }
            }
            parent.Add(p2pf);
        }

        #endregion

        #region Object Utils

        public void CopyTo(PointToPointFit dest)
        {
            // Points is copied before the lists so that the Slope and Intcpt getters on dest,
            // called in the comparisons below, build defaults sized for the new count.
            if (this.Version != dest.Version)
                dest.Version = this.Version;
            if (this.Points != dest.Points)
                dest.Points = this.Points;
            MathEx.DoubleEqualityComparer dblComp = new MathEx.DoubleEqualityComparer();
            // A list is replaced when exactly one side is null, or when both exist and differ
            // element by element under DoubleEqualityComparer; two nulls or equal contents leave
            // dest untouched.
            if ((dest.Meas == null && this.Meas != null) || (dest.Meas != null && this.Meas == null) ||
                (this.Meas != null && dest.Meas != null && !this.Meas.SequenceEqual(dest.Meas, dblComp)))
                dest.Meas = this.Meas;
            if ((dest.Known == null && this.Known != null) || (dest.Known != null && this.Known == null) ||
                (this.Known != null && dest.Known != null && !this.Known.SequenceEqual(dest.Known, dblComp)))
                dest.Known = this.Known;
            // Reading this.Slope or this.Intcpt here can create and load the default list on the
            // source as a side effect, when it was unset and Points is positive.
            if ((dest.Slope == null && this.Slope != null) || (dest.Slope != null && this.Slope == null) ||
                (this.Slope != null && dest.Slope != null && !this.Slope.SequenceEqual(dest.Slope, dblComp)))
                dest.Slope = this.Slope;
            if ((dest.Intcpt == null && this.Intcpt != null) || (dest.Intcpt != null && this.Intcpt == null) ||
                (this.Intcpt != null && dest.Intcpt != null && !this.Intcpt.SequenceEqual(dest.Intcpt, dblComp)))
                dest.Intcpt = this.Intcpt;
        }

        #endregion

        #region .Net Factory Methods
        
        internal static PointToPointFit NewPointToPointFit()
        {
            return new PointToPointFit();
        }

        internal static PointToPointFit GetPointToPointFit(BinaryReader br)
        {
            return new PointToPointFit(br);
        }

        #endregion

        #region .Net Data Access
        
        private PointToPointFit(BinaryReader br)
        {
            MarkAsChild();
            // The stored version is kept in Version and decides between float and double reads
            // below, whatever the database version is.
            LoadProperty(VersionProperty, br.ReadUInt32());
            LoadProperty(PointsProperty, br.ReadInt32());
            List<double> meas = null;
            List<double> known = null;
            List<double> slope = null;
            List<double> intcpt = null;
            // With Points zero or negative all four lists stay null and are loaded as null, so the
            // Slope and Intcpt getters then return null as well.
            if (Points > 0)
            {
                // The capacities match the layout: Points entries for Meas and Known, and Points-1
                // for Slope and Intcpt.
                meas = new List<double>(Points);
                known = new List<double>(Points);
                slope = new List<double>(Points-1);
                intcpt = new List<double>(Points-1);
                // The reads mirror the writer's order: all interleaved Meas and Known pairs first,
                // then the Slope and Intcpt pairs.
                for (int i = 0; i < Points; i++)
                {
                    if (this.Version == 1)
                    {
                        meas.Add(br.ReadSingle());
                        known.Add(br.ReadSingle());
                    }
                    else
                    {
                        meas.Add(br.ReadDouble());
                        known.Add(br.ReadDouble());
                    }
                }
                for (int i = 0; i < Points - 1; i++)
                {
                    if (this.Version == 1)
                    {
                        slope.Add(br.ReadSingle());
                        intcpt.Add(br.ReadSingle());
                    }
                    else
                    {
                        slope.Add(br.ReadDouble());
                        intcpt.Add(br.ReadDouble());
                    }
                }
            }
            LoadProperty(MeasProperty, meas);
            LoadProperty(KnownProperty, known);
            LoadProperty(SlopeProperty, slope);
            LoadProperty(IntcptProperty, intcpt);
            // MarkOld flags the loaded fit as existing and unchanged.
            MarkOld();
        }
        #endregion

        #region .Net Constructor

        /// <summary>
        /// A new fit starts with Points at 0 and all lists null, and MarkOld makes it count as
        /// existing and unchanged rather than new.
        /// </summary>
        private PointToPointFit()
        {
            MarkAsChild();
            MarkOld();
        }

        #endregion
    }
}
