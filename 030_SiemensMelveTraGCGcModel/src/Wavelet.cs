/*
 * Holds the settings for wavelet smoothing: the function type, a name, a repeat count and the list
 * of filter coefficients in Points. GetFilter turns Points into a cached pair of filter arrays and
 * rebuilds that cache when its size no longer matches the point count. WriteBinary and the
 * BinaryReader constructor use the same field order, so a change to one must be matched in the
 * other. WriteXml writes the same values as attributes plus one element per point.
 * CreateHaarWavelet gives a default two-tap Haar filter.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Linq;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>  Wavelet class  </summary>
    [Serializable()]
    public class Wavelet : ObjectBase.GcBusinessBase<Wavelet>
    {
        /// <summary>
        /// Runtime filter cache; m_pCc holds the coefficients as floats and m_pCr holds their
        /// reversed, sign-alternated copy.
        /// </summary>
        private class Filter
        {
            public int m_nSize;
            public int m_nOffsetI;
            public int m_nOffsetJ;
            public float[] m_pCc;
            public float[] m_pCr;
            public void Clear()
            {
                m_pCc = null;
                m_pCr = null;
                m_nSize = m_nOffsetI = m_nOffsetJ = 0;
            }
            /// <summary>
            /// Reuses the existing arrays when the size is unchanged, so old values stay until the
            /// caller overwrites them; a size of zero clears the cache and still returns true.
            /// </summary>
            public bool Init(int nSize)
            {
                if (nSize == m_nSize) {
                    return true;
                }

                Clear();

                m_nSize = nSize;
                if (m_nSize == 0) {
                    return true;
                }

                m_pCc = new float[m_nSize];
                m_pCr = new float[m_nSize];

                for (int i = 0; i < m_nSize; i++) {
                    m_pCc[i] = 0.0f;
                }
                for (int i = 0; i < m_nSize; i++) {
                    m_pCr[i] = 0.0f;
                }

                return true;
            }
        }

        /// <summary>
        /// Left out of serialization and CSLA undo snapshots, because it is derived from Points and
        /// can be rebuilt.
        /// </summary>
        [System.NonSerialized()]
        [Csla.NotUndoable()]
        private Filter _filter = new Filter();

        #region Property Definitions

        private static Csla.PropertyInfo<Common.SmoothFunctionType> SmoothFunctionProperty =
            RegisterProperty<Common.SmoothFunctionType>(new Csla.PropertyInfo<Common.SmoothFunctionType>("SmoothFunction", "SmoothFunction", default(Common.SmoothFunctionType)));
        public Common.SmoothFunctionType SmoothFunction
        {
            get { return GetProperty<Common.SmoothFunctionType>(SmoothFunctionProperty); }
            set { SetProperty<Common.SmoothFunctionType>(SmoothFunctionProperty, value);}
        }

        private static Csla.PropertyInfo<string> NameProperty =
            RegisterProperty<string>(new Csla.PropertyInfo<string>("Name", "Name", System.String.Empty));
        public string Name
        {
            get { return GetProperty<string>(NameProperty); }
            set { SetProperty<string>(NameProperty, value); }
        }

        private static Csla.PropertyInfo<int> RepeatProperty =
            RegisterProperty<int>(new Csla.PropertyInfo<int>("Repeat", "Repeat", 30));
        public int Repeat
        {
            get { return GetProperty<int>(RepeatProperty); }
            set { SetProperty<int>(RepeatProperty, value); }
        }

        private static Csla.PropertyInfo<List<double>> PointsProperty =
            RegisterProperty<List<double>>(new Csla.PropertyInfo<List<double>>("Points", "Points", null));
        public List<double> Points
        {
            get { return GetProperty<List<double>>(PointsProperty); }
            set { SetProperty<List<double>>(PointsProperty, value); }
        }
        #endregion

        #region Business Methods

        /// <summary>
        /// Returns false for null or empty Points, which leaves the cache unbuilt.
        /// </summary>
        private bool CreateFilter()
        {
            if (Points == null || Points.Count == 0 || !_filter.Init(Points.Count)) {
                return false;
            }

            int nPoints = Points.Count;
            Filter pFilter = _filter;
            int i;

            // -- copy coefficents into filter
            for (i = 0; i < nPoints; i++) {
                pFilter.m_pCc[i] = Convert.ToSingle(Points[i]);
            }

            // Reverses the coefficients and flips their sign on alternate taps, starting with a
            // negative sign; for Points [a, b] this gives m_pCr = [b, -a], so Haar yields [0.7071,
            // -0.7071].
            float d = -1;
            for (i = 0; i < nPoints; i++) {
                pFilter.m_pCr[nPoints - i - 1] = d * pFilter.m_pCc[i];
                d = d * -1; // -- change the operation
            }

            // Both offsets become minus half the size, rounded down; size 2 gives -1 and size 5
            // gives -2.
            pFilter.m_nOffsetI = pFilter.m_nOffsetJ = pFilter.m_nSize >> 1;
            pFilter.m_nOffsetI = pFilter.m_nOffsetJ = -pFilter.m_nOffsetI;

            return true;

        }
        /// <summary>
        /// Hands back the cached arrays themselves, not copies. The outputs are reset first, so
        /// they hold zero or null whenever false is returned.
        /// </summary>
        public bool GetFilter(out int nSize, out int nOffsetI, out int nOffsetJ, out  float[] pCc, out  float[] pCr)
        {
            nSize = 0;
            nOffsetI = 0;
            nOffsetJ = 0;
            pCc = null;
            pCr = null;

            Filter pFilter = _filter;

            int nPoints = Points == null ? 0 : Points.Count;

            // The rebuild test compares only the count, so changing a point value while keeping
            // the count keeps the earlier arrays.
            if (pFilter.m_nSize != nPoints || pFilter.m_nSize == 0) {
                if (!CreateFilter()) {
                    return false;
                }
            }

            nSize = pFilter.m_nSize;
            nOffsetI = pFilter.m_nOffsetI;
            nOffsetJ = pFilter.m_nOffsetJ;
            pCc = pFilter.m_pCc;
            pCr = pFilter.m_pCr;

            return true;
        }

        internal void WriteBinary(BinaryWriter bw, float dbVersion)
        {
            // Nothing is written when MathEx.FloatCompare places dbVersion below 4.2.
            if (MathEx.FloatCompare(dbVersion, 4.2f) >= 0) {
                EZChromBinaryUtilities.WriteString(bw, "[CWavelet]");

                // -- object version
                uint objVer = 1;
                // Order: tag string, object version, function type as Int32, name, repeat, point
                // count, then each point as a double; the BinaryReader constructor reads back in
                // this order.
                bw.Write(objVer);
                bw.Write((Int32)SmoothFunction);
                EZChromBinaryUtilities.WriteString(bw, Name);
                bw.Write(Repeat);
                int nSize = Points == null ? 0 : Points.Count;
                bw.Write(nSize);
                if (nSize > 0 && Points != null) {
                    foreach (double p in Points) {
                        double d = p;
                        bw.Write(d);
                    }
                }
            }
        }

        internal void WriteXml(XElement parent, float dbVersion)
        {
            int nSize = Points == null ? 0 : Points.Count;

            uint objVer = 1;
            // The Size attribute holds the point count; each point follows as its own element
            // named Point-0, Point-1 and so on.
            XElement xWavelet = new XElement("Wavelet",
                new XAttribute("ObjectVersion", objVer),
                new XAttribute("SmoothFunction", SmoothFunction),
                new XAttribute("Name",Name),
                new XAttribute("Repeat", Repeat),
                new XAttribute("Size", nSize));
            if (nSize > 0 && Points != null) {
                for (int i = 0; i < nSize; i++) {
                    xWavelet.Add(new XElement("Point-" + i.ToString(), Points[i]));
                }
            }
            parent.Add(xWavelet);
        }
        #endregion // Business Methods

        #region Constructor

        // -- default Haar Wavelet
        private Wavelet()
        {
            // Marked as a CSLA child, and marked old after loading so the defaults do not count as
            // unsaved changes.
            MarkAsChild();
            // Each of the two Haar coefficients is sqrt(2)/2, about 0.7071.
            double fVal = Math.Sqrt(2) / 2.0;
            List<double> lValues = new List<double>(2);
            for (int i = 0; i < 2; i++) {
                lValues.Add(fVal);
            }
            LoadProperty(SmoothFunctionProperty, Common.SmoothFunctionType.Wavelet);
            LoadProperty(NameProperty, "Haar");
            LoadProperty(RepeatProperty, 30);
            LoadProperty(PointsProperty, lValues);

            MarkOld();
        }

        private Wavelet(BinaryReader br)
        {
            MarkAsChild();
            // Reads the tag string that WriteBinary writes first; its value is not checked.
            string szObj = EZChromBinaryUtilities.ReadString(br);
            uint objVer = br.ReadUInt32();
            // Only object version 1 is understood; any other value throws before more fields are
            // read.
            if (objVer != 1) {
                throw new Exception("Invalid Wavelet object version.");
            }
            LoadProperty(SmoothFunctionProperty, (Common.SmoothFunctionType)br.ReadInt32());
            LoadProperty(NameProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty(RepeatProperty, br.ReadInt32());
            int nVal = br.ReadInt32();
            // A count of zero or less loads no list, so Points keeps its registered default of
            // null.
            if (nVal > 0) {
                List<double> lValues = new List<double>(nVal);
                for (int i = 0; i < nVal; i++) {
                    lValues.Add(br.ReadDouble());
                }
                LoadProperty(PointsProperty, lValues);
            }

            MarkOld();
        }

        public static Wavelet CreateHaarWavelet()
        {
            return new Wavelet();
        }

        internal static Wavelet GetWavelet(BinaryReader br)
        {
            return new Wavelet(br);
        }
        #endregion Constructor
    }
}
