/*
 * Holds the output of a smoothing calculation: numbered series of (x, y) points, a result code, an
 * error code and noise settings. It also converts all of this to and from a tagged binary blob. A
 * DataSeries grows on demand and pads any gaps with null points. BestInfo maps series numbers to
 * series and creates each series on its first write. ToByteArray and the reading constructor must
 * agree on the field order: tag, version 1, result, error, three doubles, series count, and then
 * for each series a point count followed by its x/y pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;


namespace Siemens.MelveTra.GC.GcModel
{
    public class DataPoint<T>
    {
        private T _x;
        private T _y;

        public T X
        {
            get { return _x; }
            set { _x = value; }
        }

        public T Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public DataPoint(){}
    }

    public class DataSeries<T>
    {
        private List<DataPoint<T>> _data = new List<DataPoint<T>>();

        public List<DataPoint<T>> Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Writing past the end first appends null slots up to the index. For example, with count 2
        /// and index 4, slots 2, 3 and 4 are added, and only slot 4 gets a point, so 2 and 3 stay
        /// null. A negative index throws from the list indexer.
        /// </summary>
        public void Set(int index, T x, T y)
        {
            int count = _data.Count;
            if (index >= count)
            {
                for (int i = count; i <= index; ++i)
                    _data.Add(null);
            }
            _data[index] = new DataPoint<T>() { X = x, Y = y };
        }

        public int Count
        {
            get { return _data.Count; }
        }

        /// <summary>
        /// An index past the end returns a fresh point holding default values instead of throwing.
        /// A padded slot inside the range is returned as null, so callers must check for it.
        /// </summary>
        public DataPoint<T> GetPoint(int i)
        {
            if (i >= _data.Count)
                return new DataPoint<T>();
            return _data[i];
        }
    }

    public class BestInfo
    {
        //results
        Dictionary<int, DataSeries<double>> m_vData = new Dictionary<int, DataSeries<double>>();
        /// <summary>
        /// -1 means no result yet. Reset restores this value.
        /// </summary>
        private int m_nResult = -1;

        internal BestInfo()
        {
            m_nResult = -1;
            m_nError = 0;
            m_dNoiseWeight = 0.5;
        }

        public int Result {
            get { return m_nResult; }
            internal set { m_nResult = value; } 
        }

        public bool HasResult {
            get { return (m_nError != -1); }
        }

        private int m_nError = 0;
        public int Error { 
            get {return m_nError; } 
            internal set { m_nError = value;} 
        }

        public bool HasError
        {
            // The error code is compared with the calculator's no-error value from CSmoothCalc.
            get { return (m_nError != (int)CSmoothCalc.EErrors.eNoError); }
        }

        private double m_dNoiseWeight = 0.5;
        public double NoiseWeight {
            get { return m_dNoiseWeight; }
            internal set { m_dNoiseWeight = value; }
        }

        private double m_dNoiseStart = 0.0;
        public double NoiseStart {
            get { return m_dNoiseStart; }
            internal set { m_dNoiseStart = value; }
        }

        private double m_dNoiseEnd = 0.0;
        public double NoiseEnd {
            get { return m_dNoiseEnd; }
            internal set { m_dNoiseEnd = value; }
        }

        internal bool SetData(DataSeriesId eSeries, int nIndex, double dX, double dY)
        {
            return SetData((int)eSeries, nIndex, dX, dY);
        }

        /// <summary>
        /// A negative series or index is rejected with false and changes nothing. A series that
        /// does not exist yet is created on its first write.
        /// </summary>
        private bool SetData(int nSeries, int nIndex, double dX, double dY)
        {
            if (nSeries < 0 || nIndex < 0)
                return false;

            if (!m_vData.ContainsKey(nSeries))
            {
                m_vData.Add(nSeries, new DataSeries<double>());
            }
            DataSeries<double> pSeries = m_vData[nSeries];
            pSeries.Set(nIndex, dX, dY);

            return true;
        }

        public DataSeries<double> GetSeries(DataSeriesId eSeries)
        {
            return GetSeries((int)eSeries);
        }

        /// <summary>
        /// Returns null when nothing has been written to this series number.
        /// </summary>
        internal DataSeries<double> GetSeries(int nSeries)
        {
                if (m_vData.ContainsKey(nSeries))
                    return m_vData[nSeries];
            return null;
        }

        /// <summary>
        /// Returns -1 when the series is absent and 0 when it is empty, and in both cases the out
        /// arrays are empty. Otherwise it returns the count, with null slots copied as 0.0. For
        /// example, points written only at 0 and 2 give X = [x0, 0, x2].
        /// </summary>
        internal int GetSeries(int nSeries, out double[] pX, out double[] pY)
        {
            pX = new double[0];
            pY = new double[0];
            if (!m_vData.ContainsKey(nSeries))
                return -1;

            DataSeries<double> pSeries = m_vData[nSeries];
            int nCount = pSeries.Count;
            if (nCount == 0)
                return 0;

            pX = new double[nCount];
            pY = new double[nCount];
            for (int i = 0; i < nCount; ++i)
            {
                DataPoint<double> pDataPoint = pSeries.GetPoint(i);
                if (pDataPoint != null)
                {
                    pX[i] = pDataPoint.X;
                    pY[i] = pDataPoint.Y;
                }
                else
                {
                    pX[i] = 0.0;
                    pY[i] = 0.0;
                }
            }

            return nCount;
        }

        internal void ClearData()
        {
            m_vData.Clear();
        }

        internal int GetSeriesCount()
        {
            return m_vData.Count;
        }

        /// <summary>
        /// Clears the series and the result only. The error code and the noise settings keep their
        /// values.
        /// </summary>
        internal void Reset()
        {
            ClearData();
            m_nResult = -1;
        }

        internal byte[] ToByteArray()
        {
            byte[] blobData = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    EZChromBinaryUtilities.WriteString(bw, "[CBestInfo]");
                    UInt32 version = 1;
                    bw.Write(version);
                    bw.Write(this.Result);
                    bw.Write(this.Error);
                    bw.Write((Double)this.NoiseWeight);
                    bw.Write((Double)this.NoiseStart);
                    bw.Write((Double)this.NoiseEnd);
                    // The count is the highest key plus one, and keys are never negative because
                    // SetData rejects them. For example, keys {0, 3} give 4 series.
                    int nSeries = m_vData.Count == 0 ? 0 : m_vData.Keys.Max() + 1;
                    bw.Write(nSeries);
                    // Series are written by index 0 up to the highest key; a gap in the keys is
                    // written as an empty series, which the reader does not add. Null slots are
                    // written as (0, 0).
                    for (int s = 0; s < nSeries; s++)
                    {
                        DataSeries<Double> pSeries = GetSeries(s);
                        bw.Write(pSeries == null ? 0 : pSeries.Count);
                        for (int i = 0; pSeries != null && i < pSeries.Count; i++)
                        {
                            DataPoint<Double> pPoint = pSeries.Data[i];
                            bw.Write(pPoint != null ? (Double)pPoint.X : 0.0);
                            bw.Write(pPoint != null ? (Double)pPoint.Y : 0.0);
                        }
                    }
                }
                // The array is read after the writer's using block has flushed the data. ToArray
                // still works on a closed MemoryStream.
                blobData = ms.ToArray();
            }
            return blobData;
        }

        /// <summary>
        /// Throws when the tag or the version does not match. Data that ends too early makes the
        /// BinaryReader throw EndOfStreamException.
        /// </summary>
        public static BestInfo BuildBestInfo( Byte[] bin ) {
            using (BinaryReader br = new BinaryReader(new MemoryStream(bin))) {
                return new BestInfo( br );
            }
        }

        private BestInfo(BinaryReader br) {
            string tag = EZChromBinaryUtilities.ReadString(br);
            UInt32 version = br.ReadUInt32();
            // Both the tag and the version are read before either is checked, so even invalid data
            // must contain both fields.
            if (tag != "[CBestInfo]") throw new Exception("Invalid BestInfo data.");
            if (version != 1) throw new Exception("Invalid BestInfo object version.");
            Result = br.ReadInt32();
            Error = br.ReadInt32();
            NoiseWeight = br.ReadDouble();
            NoiseStart = br.ReadDouble();
            NoiseEnd = br.ReadDouble();
            int nSeries = br.ReadInt32();
            for (int s = 0; s < nSeries; s++)
            {
                int nPoints = br.ReadInt32();
                for (int i = 0; i < nPoints; i++)
                {
                    double x = br.ReadDouble();
                    double y = br.ReadDouble();
                    // Series numbers are taken from their position in the stream, so keys written
                    // as empty series in ToByteArray are not recreated.
                    SetData(s, i, x, y);
                }
            }
        }
    }
}
