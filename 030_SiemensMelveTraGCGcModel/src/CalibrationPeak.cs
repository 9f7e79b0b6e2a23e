/*
 * Adds a boiling point to the shared SimDis peak fields. The boiling point defaults from a lookup
 * by peak name and is serialized after the base fields. In the binary form the base constructor
 * reads the shared fields and this class reads the trailing double, so its writer has to emit that
 * double last.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Csla.Validation;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.SimDisObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class CalibrationPeak : SimDisPeakBase<CalibrationPeak>
    {
        #region Business Methods

        /// <summary>
        /// Defaults to 0 until SetDefaultPropertyValues finds a value for the peak's name.
        /// </summary>
        private static Csla.PropertyInfo<double> BoilingPointProperty = Csla.BusinessBase<CalibrationPeak>.RegisterProperty<double>(p => p.BoilingPoint, 0);
        public double BoilingPoint
        {
            get { return GetProperty(BoilingPointProperty); }
            set { SetProperty(BoilingPointProperty, value); }
        }

        public override void SetDefaultPropertyValues()
        {
            base.SetDefaultPropertyValues();
            double aThing = 0.0;
            // The lookup is keyed on Name, so the boiling point is only filled in when the name is
            // known to PhysicalProperty. Otherwise the current value stays as it is.
            if (PhysicalProperty.GetBoilingPoint(this.Name, out aThing))
            {
                if (MathEx.DoubleCompare(BoilingPoint, aThing) != 0)
                {
                    // LoadProperty stores the value without the change tracking and rules that
                    // SetProperty would trigger, and it only runs when the value actually differs.
                    LoadProperty(BoilingPointProperty, aThing);
                }
            }
        }

        internal void WriteBinary(System.IO.BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CCalibrationPeak]");
            uint objectVersion = 1;
            bw.Write(objectVersion);
            // Enabled is stored as an int, 1 or 0; the base reader treats any value above zero as
            // true.
            bw.Write(Enabled ? 1 : 0);
            bw.Write(ID);
            EZChromBinaryUtilities.WriteString(bw, Name);
            bw.Write(RetentionTime);
            bw.Write(KnownConc);
            bw.Write(MeasuredValue);
            bw.Write(BoilingPoint);
        }

        internal void WriteXml(XElement parent)
        {
            uint objectVersion = 1;
            XElement element = new XElement("CalibrationPeak",
                                              new XAttribute("ObjectVersion", objectVersion),
                                              new XAttribute("Enabled", Enabled),
                                              new XAttribute("ID", ID),
                                              new XAttribute("Name", Name),
                                              new XAttribute("RetentionTime", RetentionTime),
                                              new XAttribute("KnownConc", KnownConc),
                                              new XAttribute("MeasuredValue", MeasuredValue),
                                              new XAttribute("BoilingPoint", BoilingPoint));
            parent.Add(element);
        }
        #endregion

        #region Constructors
        public static CalibrationPeak NewCalibrationPeak(NamedPeak np)
        {
            return new CalibrationPeak(np);
        }

        internal static CalibrationPeak GetCalibrationPeak(BinaryReader br)
        {
            return new CalibrationPeak(br);
        }

        /// <summary>
        /// The base constructor reads the tag, version and shared fields; only the trailing
        /// BoilingPoint double is read here.
        /// </summary>
        private CalibrationPeak(BinaryReader br)
            : base(br)
        {
            MarkAsChild();
            LoadProperty(BoilingPointProperty, br.ReadDouble());
            MarkOld();
        }

        private CalibrationPeak(NamedPeak np)
            : base(np)
        {
            MarkAsChild();
        }

        /// <summary>
        /// A public parameterless constructor is required by the new() constraint that
        /// SimDisPeakBase places on its type argument.
        /// </summary>
        public CalibrationPeak()
        {
            MarkAsChild();
        }
        #endregion
    }
}
