/*
 * Holds one detector's chromatogram: the detector id and type, the trace info with its stored
 * trace data, peak, group and named-peak arrays, an optional UnsmoothArray, a SimDisResult and
 * annotations. Every property is a CSLA managed property backed by a static PropertyInfo
 * registered at the bottom of the class. While UnsmoothArray is set, the stored trace data is
 * treated as smoothed and UnsmoothArray supplies the raw trace. Unsmooth and ReapplySmoothing work
 * as a pair around that state. WriteXml adds a single Chromatogram element, with the populated
 * parts as children, to a given parent.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class Chromatogram : GcBusinessBase<Chromatogram>
    {
        /// <summary>
        /// Written as the element's attribute in WriteXml and passed to BuildUnsmoothArray when
        /// smoothing is reapplied.
        /// </summary>
        public int DetectorId
        {
            get { return GetProperty<int>(DetectorIdProperty); }
            set { SetProperty<int>(DetectorIdProperty, value); }
        }

        public int DetType
        {
            get { return GetProperty<int>(DetTypeProperty); }
            set { SetProperty<int>(DetTypeProperty, value); }
        }
        public DetTraceInfo DetTraceInfo
        {
            get { return GetProperty<DetTraceInfo>(DetTraceInfoProperty); }
            set { SetProperty<DetTraceInfo>(DetTraceInfoProperty, value); }
        }
        public ChromPeakArray ChromPeakArray
        {
            get { return GetProperty<ChromPeakArray>(ChromPeakArrayProperty); }
            set { SetProperty<ChromPeakArray>(ChromPeakArrayProperty, value); }
        }
        public GroupResultArray GroupResultArray
        {
            get { return GetProperty<GroupResultArray>(GroupResultArrayProperty); }
            set { SetProperty<GroupResultArray>(GroupResultArrayProperty, value); }
        }
        public NamedPeakArray NamedPeakArray
        {
            get { return GetProperty<NamedPeakArray>(NamedPeakArrayProperty); }
            set { SetProperty<NamedPeakArray>(NamedPeakArrayProperty, value); }
        }
        public GroupArray GroupArray
        {
            get { return GetProperty<GroupArray>(GroupArrayProperty); }
            set { SetProperty<GroupArray>(GroupArrayProperty, value); }
        }
        public UnsmoothArray UnsmoothArray
        {
            get { return GetProperty<UnsmoothArray>(UnsmoothArrayProperty); }
            set { SetProperty<UnsmoothArray>(UnsmoothArrayProperty, value); }
        }

        /// <summary>
        /// Gives the unaltered trace. Without an UnsmoothArray this is the stored trace data
        /// itself. Otherwise it is the raw trace kept by UnsmoothArray, because the stored data
        /// then holds the smoothed version.
        /// </summary>
        public List<int> GetRawTrace()
        {
            if (UnsmoothArray == null)
            {
                return DetTraceInfo.ChromStgChan.TraceData;
            }
            else
            {
                return UnsmoothArray.GetRawTrace();
            }
        }

        /// <summary>
        /// Puts the raw trace back into the stored trace data and clears UnsmoothArray. It returns
        /// the previous smoothed list so that ReapplySmoothing can restore it. It returns null when
        /// there is no UnsmoothArray, and ReapplySmoothing ignores that null.
        /// </summary>
        public List<int> Unsmooth()
        {
            if (UnsmoothArray != null)
            {
                List<int> smoothedData = DetTraceInfo.ChromStgChan.TraceData;
                DetTraceInfo.ChromStgChan.TraceData = UnsmoothArray.GetRawTrace();
                UnsmoothArray = null;
                return smoothedData;
            }
            else
            {
                return null;
            }
        }

        public void ReapplySmoothing(List<int> smoothedData)
        {
            if (smoothedData != null)
            {
                // The order matters here. After Unsmooth, UnsmoothArray is null, so GetRawTrace
                // returns the current stored data. That data has to be captured into a new
                // UnsmoothArray before the smoothed list overwrites it, or the raw trace would be
                // lost.
                UnsmoothArray = UnsmoothArray.BuildUnsmoothArray(DetectorId, 0, GetRawTrace());
                DetTraceInfo.ChromStgChan.TraceData = smoothedData;
            }
        }

        public SimDisResult SimDisResult
        {
            get
            {
                return GetProperty<SimDisResult>(SimDisResultProperty);
            }
            set
            {
                SetProperty<SimDisResult>(SimDisResultProperty, value);
            }
        }

        public ChromAnnotationArray ChromAnnotationArray
        {
            get
            {
                // Creates an empty annotation array on first read. LoadProperty sets the field
                // directly, so the getter never returns null.
                if (!FieldExistsAndIsNotNull(ChromAnnotationArrayProperty))
                {
                    LoadProperty<ChromAnnotationArray>(ChromAnnotationArrayProperty, ChromAnnotationArray.NewChromAnnotationArray());
                }
                return GetProperty<ChromAnnotationArray>(ChromAnnotationArrayProperty);
            }
            set
            {
                SetProperty<ChromAnnotationArray>(ChromAnnotationArrayProperty, value);
            }
        }

        /// <summary>
        /// dbVersion is passed only to the peak, named-peak, group and annotation arrays.
        /// DetTraceInfo is written without a null check, so it has to be set before this is called.
        /// </summary>
        internal void WriteXml(XElement parent, float dbVersion)
        {
            XElement element = new XElement("Chromatogram", new XAttribute("DetectorId", DetectorId));
            DetTraceInfo.WriteXml(element);
            if (ChromPeakArray != null)
            {
                ChromPeakArray.WriteXml(element, dbVersion);
            }
            if (GroupResultArray != null)
            {
                GroupResultArray.WriteXml(element);
            }
            if (NamedPeakArray != null)
            {
                NamedPeakArray.WriteXml(element, dbVersion);
            }
            if (GroupArray != null)
            {
                GroupArray.WriteXml(element, dbVersion);
            }
			if (UnsmoothArray != null)
            {
                UnsmoothArray.WriteXml(element);
            }
            if (SimDisResult != null)
            {
                SimDisResult.WriteXml(element);
            }
            // Because the getter never returns null, only an empty list suppresses this output.
            // Reading the getter here also creates and stores the empty array if none existed.
            if (ChromAnnotationArray != null && ChromAnnotationArray.ChromAnnotationList.Count > 0)
            {
                ChromAnnotationArray.WriteXml(element, dbVersion);
            }

            // The element is attached to the parent only after all of its children have been
            // added.
            parent.Add(element);
        }

        /// <summary>
        /// Because the constructor is private, this factory is the only way to create an instance.
        /// </summary>
        public static Chromatogram NewChromatogram()
        {
            return new Chromatogram();
        }

        /// <summary>
        /// MarkAsChild makes this a CSLA child object, so it is saved through its parent rather
        /// than on its own.
        /// </summary>
        private Chromatogram()
        {
            //default constructor

            MarkAsChild();
        }

        #region private static fields
        /// <summary>
        /// DetectorId defaults to 0 and DetType to -1. Every object-valued property defaults to
        /// null, which is why the methods above check for null.
        /// </summary>
        private static PropertyInfo<int> DetectorIdProperty = RegisterProperty<int>(new PropertyInfo<int>("DetectorId", "DetectorId", 0));
        private static PropertyInfo<int> DetTypeProperty = RegisterProperty<int>(new PropertyInfo<int>("DetType", "DetType", -1));
        private static PropertyInfo<DetTraceInfo> DetTraceInfoProperty = RegisterProperty<DetTraceInfo>(new PropertyInfo<DetTraceInfo>("DetTraceInfo", "DetTraceInfo", null));
        private static PropertyInfo<ChromPeakArray> ChromPeakArrayProperty = RegisterProperty<ChromPeakArray>(new PropertyInfo<ChromPeakArray>("ChromPeakArray", "ChromPeakArray", null));
        private static PropertyInfo<GroupResultArray> GroupResultArrayProperty = RegisterProperty<GroupResultArray>(new PropertyInfo<GroupResultArray>("GroupResultArray", "GroupResultArray", null));
        private static PropertyInfo<NamedPeakArray> NamedPeakArrayProperty = RegisterProperty<NamedPeakArray>(new PropertyInfo<NamedPeakArray>("NamedPeakArray", "NamedPeakArray", null));
        private static PropertyInfo<GroupArray> GroupArrayProperty = RegisterProperty<GroupArray>(new PropertyInfo<GroupArray>("GroupArray", "GroupArray", null));
        private static PropertyInfo<UnsmoothArray> UnsmoothArrayProperty = RegisterProperty<UnsmoothArray>(new PropertyInfo<UnsmoothArray>("UnsmoothArray", "UnsmoothArray", null));
        private static PropertyInfo<SimDisResult> SimDisResultProperty = RegisterProperty<SimDisResult>(new PropertyInfo<SimDisResult>("SimDisResult", "SimDisResult", null));
        private static PropertyInfo<ChromAnnotationArray> ChromAnnotationArrayProperty = RegisterProperty<ChromAnnotationArray>(new PropertyInfo<ChromAnnotationArray>("ChromAnnotationArray", "ChromAnnotationArray", null));
        #endregion
    }
}
