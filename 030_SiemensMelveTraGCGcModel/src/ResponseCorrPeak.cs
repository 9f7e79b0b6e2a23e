/*
 * Describes one response-correction peak, adding to the SimDis peak base the flags, an RT
 * endpoint, two response factors and physical data. Alternate picks which factor CorrectionRF
 * reads and writes. Each setter raises a CorrectionRF change only when the factor it sets is the
 * one CorrectionRF shows. SetDefaultPropertyValues fills molecular weight, relative density and
 * the n-paraffin flag by looking up the peak's Name in PhysicalProperty. The binary writer emits
 * the base fields and then its own; the binary constructor lets base(br) start the read and then
 * reads its own fields in the written order.
 */
using System;

using Csla;

using System.Xml.Linq;
using System.IO;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class ResponseCorrPeak : SimDisObjectBase.SimDisPeakBase<ResponseCorrPeak>
    {
        #region Properties

        #region Bool Properties
        private static PropertyInfo<bool> CorrectionBaseProperty = RegisterProperty<bool>(new PropertyInfo<bool>("CorrectionBase", "CorrectionBase", false));
        public bool CorrectionBase
        {
            get { return GetProperty(CorrectionBaseProperty); }
            set { SetProperty(CorrectionBaseProperty, value); }
        }

        private static PropertyInfo<bool> NParaffinProperty = RegisterProperty<bool>(new PropertyInfo<bool>("NParaffin", "NParaffin", false));
        public bool NParaffin
        {
            get { return GetProperty(NParaffinProperty); }
            set { SetProperty(NParaffinProperty, value); }
        }
        #endregion

        #region double Properties
        /// <summary>
        /// Defaults to Constants.RT_NONE until an endpoint is set.
        /// </summary>
        private static PropertyInfo<double> RTEndpointProperty = RegisterProperty<double>(new PropertyInfo<double>("RTEndpoint", "RTEndpoint", Constants.RT_NONE));
        public double RTEndpoint
        {
            get { return GetProperty(RTEndpointProperty); }
            set { SetProperty(RTEndpointProperty, value); }
        }

        private static PropertyInfo<double> RelativeRFProperty = RegisterProperty<double>(new PropertyInfo<double>("RelativeRF", "RelativeRF", 0.0));
        public double RelativeRF
        {
            get { return GetProperty(RelativeRFProperty); }
            set 
            {
                SetProperty(RelativeRFProperty, value);
                // CorrectionRF mirrors RelativeRF only when Alternate is false, so only then is a
                // CorrectionRF change raised.
                if (!Alternate)
                    OnPropertyChanged("CorrectionRF");
            }
        }
        #endregion

        #region Alternation Properties
        private static PropertyInfo<bool> AlternateProperty = RegisterProperty<bool>(new PropertyInfo<bool>("Alternate", "Alternate", false));
        public bool Alternate
        {
            get { return GetProperty(AlternateProperty); }
            set 
            { 
                SetProperty(AlternateProperty, value);
                // Switching the flag switches CorrectionRF's source, so a change is raised every
                // time the setter runs.
                OnPropertyChanged("CorrectionRF");
            }
        }

        /// <summary>
        /// Computed rather than registered, and written by neither WriteBinary nor WriteXml.
        /// Setting it changes the active factor only when MathEx.DoubleCompare reports a
        /// difference. Example: with Alternate false and RelativeRF 1.2, setting 1.2 does nothing,
        /// while setting 1.3 stores 1.3 in RelativeRF and raises a CorrectionRF change.
        /// </summary>
        public double CorrectionRF
        {
            get
            {
                if (!Alternate)
                    return RelativeRF;
                else
                    return AlternateRF;
            }
            set
            {
                if (Alternate)
                {
                    if (MathEx.DoubleCompare(AlternateRF, value) != 0)
                        AlternateRF = value;
                }
                else
                {
                    if (MathEx.DoubleCompare(RelativeRF, value) != 0)
                        RelativeRF = value;
                }
            }
        }

        private static PropertyInfo<double> AlternateRFProperty = RegisterProperty<double>(new PropertyInfo<double>("AlternateRF", "AlternateRF", 0.0));
        public double AlternateRF
        {
            get { return GetProperty(AlternateRFProperty); }
            set 
            {
                SetProperty(AlternateRFProperty, value); 
                // Raises a CorrectionRF change only when Alternate makes this the active factor.
                if (Alternate)
                    OnPropertyChanged("CorrectionRF");
            }
        }
        #endregion

        #region Molecular Weight, Mole%, Density Properties
        private static PropertyInfo<double> MolWeightProperty = RegisterProperty<double>(new PropertyInfo<double>("MolWeight", "MolWeight", 0.0));
        public double MolWeight
        {
            get { return GetProperty(MolWeightProperty); }
            set { SetProperty(MolWeightProperty, value); }
        }

        private static PropertyInfo<double> RelDensityProperty = RegisterProperty<double>(new PropertyInfo<double>("RelDensity", "RelDensity", 0.0));
        public double RelDensity
        {
            get { return GetProperty(RelDensityProperty); }
            set { SetProperty(RelDensityProperty, value); }
        }

        private static PropertyInfo<double> MolPercentProperty = RegisterProperty<double>(new PropertyInfo<double>("MolPercent", "MolPercent", 0.0));
        public double MolPercent
        {
            get { return GetProperty(MolPercentProperty); }
            set { SetProperty(MolPercentProperty, value); }
        }
        #endregion

        #endregion

        /// <summary>
        /// Runs the base defaults first. Molecular weight and relative density are loaded only when
        /// the lookup finds the Name and the value differs from the current one. The n-paraffin
        /// flag takes the lookup's result in either case, so a name the lookup does not find sets
        /// it to false.
        /// </summary>
        public override void SetDefaultPropertyValues()
        {
            base.SetDefaultPropertyValues();

            double molWeight = 0.0;
            bool molWeightFound = PhysicalProperty.GetMolWeight(Name, out molWeight);
            if (molWeightFound && MathEx.DoubleCompare(MolWeight, molWeight) != 0)
                LoadProperty(MolWeightProperty, molWeight);

            double relDensity = 0.0;
            bool relDensityFound = PhysicalProperty.GetRelDensity(Name, out relDensity);
            if (relDensityFound && MathEx.DoubleCompare(RelDensity, relDensity) != 0)
                LoadProperty(RelDensityProperty, relDensity);

            int paraffinNum;
            bool isParaffin = PhysicalProperty.GetNormalParaffin(this.Name, out paraffinNum);
            if (isParaffin != this.NParaffin)
                LoadProperty(NParaffinProperty, isParaffin);
        }

        #region Persistence
        /// <summary>
        /// Writes a tag, version 1, then the base fields through MeasuredValue, then this class's
        /// fields. The binary constructor reads only the fields from CorrectionBase onward itself,
        /// so their order here and there must stay the same.
        /// </summary>
        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CResponseCorrPeak]");
            uint objectVersion = (uint)(1);
            bw.Write(objectVersion);

            // Booleans are written as Int32 1 or 0; the reader treats any value above 0 as true.
            bw.Write(Enabled ? 1 : 0);
            bw.Write(ID);
            EZChromBinaryUtilities.WriteString(bw, Name);
            bw.Write(RetentionTime);
            bw.Write(KnownConc);
            bw.Write(MeasuredValue);

            bw.Write(CorrectionBase ? 1 : 0);
            bw.Write(NParaffin ? 1 : 0);
            bw.Write(RTEndpoint);
            bw.Write(RelativeRF);
            bw.Write(Alternate ? 1 : 0);
            bw.Write(AlternateRF);

            bw.Write(MolWeight);
            bw.Write(RelDensity);
            bw.Write(MolPercent);
        }

        /// <summary>
        /// Writes the same fields as WriteBinary, as attributes of one element, with no tag string;
        /// CorrectionRF is left out.
        /// </summary>
        internal void WriteXml(XElement parent)
        {
            uint objectVersion = (uint)(1);
            XElement element = new XElement("ResponseCorrPeak",
                new XAttribute("ObjectVersion", objectVersion)
                , new XAttribute("Enabled", Enabled)
                , new XAttribute("ID", ID)
                , new XAttribute("Name", Name)
                , new XAttribute("RetentionTime", RetentionTime)
                , new XAttribute("KnownConc", KnownConc)
                , new XAttribute("MeasuredValue", MeasuredValue)

                , new XAttribute("CorrectionBase", CorrectionBase)
                , new XAttribute("NParaffin", NParaffin)
                , new XAttribute("RTEndpoint", RTEndpoint)
                , new XAttribute("RelativeRF", RelativeRF)
                , new XAttribute("Alternate", Alternate)
                , new XAttribute("AlternateRF", AlternateRF)

                , new XAttribute("MolWeight", MolWeight)
                , new XAttribute("RelDensity", RelDensity)
                , new XAttribute("MolPercent", MolPercent));

            parent.Add(element);
        }
        #endregion

        #region Factory Methods
        /// <summary>
        /// Builds a peak from a NamedPeak through the base constructor and marks it as a child.
        /// </summary>
        public static ResponseCorrPeak NewResponseCorrPeak(NamedPeak np)
        {
            return new ResponseCorrPeak(np);
        }
        internal static ResponseCorrPeak GetResponseCorrPeak(BinaryReader br)
        {
            return new ResponseCorrPeak(br);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// base(br) runs before this body, so the reads below start at CorrectionBase.
        /// </summary>
        private ResponseCorrPeak(BinaryReader br)
            : base(br)
        {
            MarkAsChild();

            LoadProperty(CorrectionBaseProperty, (br.ReadInt32() > 0) ? true : false);
            LoadProperty(NParaffinProperty, (br.ReadInt32() > 0) ? true : false);
            LoadProperty(RTEndpointProperty, br.ReadDouble());
            LoadProperty(RelativeRFProperty, br.ReadDouble());
            LoadProperty(AlternateProperty, (br.ReadInt32() > 0) ? true : false);
            LoadProperty(AlternateRFProperty, br.ReadDouble());

            LoadProperty(MolWeightProperty, br.ReadDouble());
            LoadProperty(RelDensityProperty, br.ReadDouble());
            LoadProperty(MolPercentProperty, br.ReadDouble());
            
            // MarkOld marks the loaded peak as existing rather than new.
            MarkOld();
        }

        private ResponseCorrPeak(NamedPeak np)
            : base(np)
        { MarkAsChild(); }

        /// <summary>
        /// Leaves every registered property at its default value.
        /// </summary>
        public ResponseCorrPeak()
        { MarkAsChild(); }
        #endregion
    }
}
