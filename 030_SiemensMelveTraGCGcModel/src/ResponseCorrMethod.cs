/*
 * Holds a sum tolerance and a list of response-correction peaks for the method that owns it. Reset
 * and the validation rule both add up the first calibration level's Known value over the used
 * peaks of the parent method's SimDis named peak array. Reset widens the tolerance to cover that
 * sum's gap from 100 and then recalculates the peaks. The rule rejects a tolerance smaller than
 * the same gap. The binary writer and the binary constructor must handle the fields in the same
 * order: tag string, version 1, tolerance, then the peak array.
 */
using System;
using System.Linq;

using Csla;

using System.Xml.Linq;
using System.IO;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class ResponseCorrMethod : ObjectBase.GcBusinessBase<ResponseCorrMethod>
    {
        #region Properties
        /// <summary>
        /// Registered default of 0.1; Reset puts the same value back before it may widen it.
        /// </summary>
        private static PropertyInfo<double> SumToleranceProperty = RegisterProperty<double>(new PropertyInfo<double>("SumTolerance", "SumTolerance", 0.1));
        public double SumTolerance
        {
            get { return GetProperty(SumToleranceProperty); }
            set { SetProperty(SumToleranceProperty, value); }
        }

        private static PropertyInfo<ResponseCorrPeakArray> ResponseCorrPeakArrayProperty = RegisterProperty<ResponseCorrPeakArray>(new PropertyInfo<ResponseCorrPeakArray>("ResponseCorrPeakArray", "ResponseCorrPeakArray", (ResponseCorrPeakArray)null));
        public ResponseCorrPeakArray ResponseCorrPeakArray
        {
            get
            {
                // The array is created the first time it is read, so this getter never returns
                // null.
                if (!FieldExistsAndIsNotNull(ResponseCorrPeakArrayProperty))
                {
                    LoadProperty(ResponseCorrPeakArrayProperty, ResponseCorrPeakArray.NewResponseCorrPeakArray());
                }
                return GetProperty(ResponseCorrPeakArrayProperty);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Works in this order: clear the peaks, restore the 0.1 default, possibly widen it, then
        /// AutoCalc. Without a parent method, a SimDis named peak array or at least one used peak,
        /// it stops once the default is restored.
        /// </summary>
        public void Reset()
        {
            this.ResponseCorrPeakArray.Reset();
            SumTolerance = 0.1;

            Method method = AnalyzerContext.GetParentMethod(this);
            if (method != null)
            {
                NamedPeakArray namedPeakArray = method.SimDisNamedPeakArray;
                if (namedPeakArray != null)
                {
                    if (namedPeakArray.NamedPeakList.Count(p => p.IsUsed == true) > 0)
                    {
                        // A used peak with no calibration levels adds 0. Example: used peaks with
                        // Known 40, 35 and 24.5 give 99.5.
                        double sumKnownPeakPercentLV = Math.Abs(namedPeakArray.NamedPeakList.Where(p => p.IsUsed == true).Sum(p => (p.CalibObject.Calibration.CalibData.CalibLevelList.Count > 0) ? p.CalibObject.Calibration.CalibData.CalibLevelList[0].Known : 0.0));
                        const double SUM_DIFF_LIMIT = 50;
                        // The tolerance is widened only when the sum is above 50; with a sum of 50
                        // or less it stays at 0.1.
                        if (sumKnownPeakPercentLV > SUM_DIFF_LIMIT)
                        {
                            double diff = Math.Abs(100-sumKnownPeakPercentLV);
                            // Rounds the gap up to hundredths plus about 0.01 so the new tolerance
                            // covers it. Example: sum 99.5 gives diff 0.5, floor(50 + 1.01) / 100
                            // = 0.51. A sum over 100 uses the absolute gap; sum 100.3 gives
                            // floor(30 + 1.01) / 100 = 0.31.
                            SumTolerance = Math.Floor(diff * 100 + 1.01) / 100;
                        }

                        // Runs whenever any peak is used, whether or not the tolerance changed.
                        this.ResponseCorrPeakArray.AutoCalc(SimDisObjectBase.EChange.eChgNone);
                    }
                }
            }
        }


        /// <summary>
        /// Writes a tag string, a uint version of 1, the tolerance as a double and then the peak
        /// array; the binary constructor reads them back in this order.
        /// </summary>
        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CResponseCorrMethod]");
            uint objectVersion = (uint)(1);
            bw.Write(objectVersion);

            bw.Write(SumTolerance);
            ResponseCorrPeakArray.WriteBinary(bw);
        }

        /// <summary>
        /// Version and tolerance become attributes, the peaks are written as children, and the
        /// element is added to the parent last.
        /// </summary>
        internal void WriteXml(XElement parent)
        {
            uint objectVersion = (uint)(1);
            XElement element = new XElement("ResponseCorrMethod",
                new XAttribute("ObjectVersion", objectVersion)
                , new XAttribute("SumTolerance", SumTolerance));

            ResponseCorrPeakArray.WriteXml(element);

            parent.Add(element);
        }
        #endregion

        #region Deal with class info update
        public override void MarkAllClean()
        {
            // Checks the field directly, so an array that was never read is not created just to be
            // cleaned.
            bool responseCorrPeakArrayPropertyExists = FieldExistsAndIsNotNull(ResponseCorrPeakArrayProperty);
            if (responseCorrPeakArrayPropertyExists)
            {
                if (ResponseCorrPeakArray.IsDirty)
                    ResponseCorrPeakArray.MarkAllClean();
            }
            this.MarkOld();
        }
        #endregion
        
        #region Business Rules
        protected override void AddBusinessRules()
        {
            // The rule is attached to SumTolerance, so it is checked again when the tolerance
            // changes.
            ValidationRules.AddRule(ValidateSumOfKnownPeakPercentLV, SumToleranceProperty);
        }

        /// <summary>
        /// Fails when |100 − sum| is greater than the tolerance, with no 50 threshold as Reset has.
        /// Example: a sum of 99.5 with tolerance 0.1 gives a gap of 0.5 and fails, while the 0.51
        /// that Reset would set passes. The Method is found through GetAncestor, not
        /// AnalyzerContext.
        /// </summary>
        private static bool ValidateSumOfKnownPeakPercentLV(ResponseCorrMethod rcm, Csla.Validation.RuleArgs e)
        {
            bool isValidated = true;
            Method method = (rcm as ObjectBase.IChild).GetAncestor(typeof(Method)) as Method;
            if (method != null)
            {
                NamedPeakArray namedPeakArray = method.SimDisNamedPeakArray;

                if (namedPeakArray != null)
                {
                    if (namedPeakArray.NamedPeakList.Where(p => p.IsUsed == true).Count() > 0)
                    {
                        double sumKnownPeakPercentLV = Math.Abs(namedPeakArray.NamedPeakList.Where(p => p.IsUsed == true).Sum(p => (p.CalibObject.Calibration.CalibData.CalibLevelList.Count > 0) ? p.CalibObject.Calibration.CalibData.CalibLevelList[0].Known : 0.0));
                        double diff = Math.Abs(100 - sumKnownPeakPercentLV);
                        if (diff > rcm.SumTolerance)
                        {
                            e.Description = string.Format("This tolerance value must be greater than or equal to the absolute difference between 100 and the summation of known LV% from the peak table ({0})", diff);
                            isValidated = false;
                        }
                    }
                }
            }

            return isValidated;
        }

        #endregion

        #region Factory Methods
        internal static ResponseCorrMethod NewResponseCorrMethod()
        {
            return new ResponseCorrMethod();
        }

        internal static ResponseCorrMethod GetResponseCorrMethod(BinaryReader br)
        {
            return new ResponseCorrMethod(br);
        }
        #endregion

        #region Constructors
        private ResponseCorrMethod(BinaryReader br)
        {
            MarkAsChild();
            // The tag string is read and dropped; any version other than 1 throws before further
            // reads.
            EZChromBinaryUtilities.ReadString(br);
            uint objectVersion = br.ReadUInt32();

            if (objectVersion != 1)
            {
                throw new Exception("Invalid ResponseCorrMethod object version.");
            }

            LoadProperty(SumToleranceProperty, br.ReadDouble());

            LoadProperty(ResponseCorrPeakArrayProperty, ResponseCorrPeakArray.GetResponseCorrPeakArray(br));
            
            // MarkOld marks the loaded object as existing rather than new.
            MarkOld();
        }

        /// <summary>
        /// A new instance keeps the 0.1 default and gets its peak array on first access.
        /// </summary>
        private ResponseCorrMethod()
        { MarkAsChild(); }
        #endregion
    }
}
