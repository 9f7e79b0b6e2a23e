/*
 * Keeps a list of response-correction peaks and derives per-peak results from known
 * concentrations, measured values and physical properties looked up by peak name. AutoCalc turns a
 * change bitmask into the recalculations it needs and runs them in dependency order: RT endpoints,
 * correction base, properties, mol percent, relative RF, then alternate RF. Three cache flags
 * (properties, mol percent, RMR fit) make their calculations return early until a Clear method
 * resets them, so a Clear has to come before a Calc to get fresh results. Alternate RF depends on
 * a linear fit of relative molar response against molecular weight, built from normal paraffins.
 * The list is written to binary or XML, and it is read back from binary with a version check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla.Core;
using System.IO;
using System.Xml.Linq;

using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.GcModel.SimDisObjectBase;

using Utils = Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
	[Serializable]
	public class ResponseCorrPeakArray : SimDisPeakListBase<ResponseCorrPeakArray, ResponseCorrPeak>
	{
		/// <summary>
		/// Carbon count of the normal paraffin chosen as correction base whenever no peak is
		/// flagged as base.
		/// </summary>
		private const int nDefaultCarbon = 7;
		/// <summary>
		/// Carbon count used to find the C4 normal paraffin and its branched partner in
		/// FindIsoButane.
		/// </summary>
		private const int nIsoButaneCarbon = 4;

		/// <summary>
		/// Fit coefficients are valid only while m_bRMR is true; CalcAlternateRF treats both being
		/// zero as having no usable fit.
		/// </summary>
		private double m_dRMRSlope;
		private double m_dRMRIntercept;
		/// <summary>
		/// When one of these flags is true, its Calc or Fill method returns success without
		/// recomputing; the Clear methods and ClearCalcCache reset them.
		/// </summary>
		private bool m_bRMR;
		private bool m_bProperties;
		private bool m_bMolPercent;

		/// <summary>
		/// Each Clear runs before its Calc so that a cached flag cannot skip the work; if a Calc
		/// fails, the values zeroed by Clear stay in place.
		/// </summary>
		protected override void UpdateItemPropertyValues()
		{
			base.UpdateItemPropertyValues();

			ClearRTEndpoints();
			CalcRTEndpoints();

			ClearRelativeRF();
			CalcRelativeRF();

			ClearMolPercent();
			CalcMolPercent();
		}

		/// <summary>
		/// A null npa leaves the list unchanged. Removals bypass undo and dispose the removed peak.
		/// </summary>
		private void Synchronize(NamedPeakArray npa)
		{
			if (npa == null)
				return;

			while (true)
			{
				// The search restarts after every removal because the list is changing, which
				// rules out a foreach over this.
				ResponseCorrPeak rcp = this.FirstOrDefault(p1 => !npa.NamedPeakList.Any(p2 => p2.CalibObject.Id == p1.ID));
				if (rcp == null)
					break;

				RemoveWithoutUndo(rcp);
				rcp.Dispose();
			}

			foreach (ResponseCorrPeak rcp in this)
			{
				NamedPeak np = npa.NamedPeakList.FirstOrDefault(p => p.CalibObject.Id == rcp.ID);
				// After the removal pass every remaining peak has a matching named peak.
				rcp.Synchronize(np);
			}

			// New peaks are appended in ascending ExpectedRT order, after the peaks already in the
			// list.
			foreach (NamedPeak np in npa.NamedPeakList.OrderBy(p => p.ExpectedRT))
			{
				ResponseCorrPeak rcp = this.FirstOrDefault(p => p.ID == np.CalibObject.Id);
				if (rcp == null)
				{
					rcp = ResponseCorrPeak.NewResponseCorrPeak(np);
					this.Add(rcp);
				}
			}
		}

		/// <summary>
		/// The availability flags pass failures along the chain: mol percent needs properties,
		/// relative RF needs the correction base, and alternate RF needs both properties and mol
		/// percent. Example: eChgKnownConc alone recomputes mol percent, relative RF and alternate
		/// RF, but not properties, so the existing MolWeight and RelDensity are used. Results are
		/// not returned.
		/// </summary>
		public void AutoCalc(EChange nChange)
		{
			bool
				bCalcRelativeRF = false,
				bCalcAlternateRF = false,
				bCalcProperties = false,
				bCalcMolPercent = false,
				bCalcRTEndpoints = false,
				bCalcRMR = false;
			bool
				bCorrectionBaseAvail = true,
				bCalcMolPercentAvail = true,
				bCalcRelativeRFAvail = true,
				bCalcAlternateRFAvail = true,
				bCalcPropertiesAvail = true;

			if (nChange == EChange.AllResponseCorrPeakProperties || (nChange & EChange.eChgName) != 0)
				bCalcRelativeRF = bCalcAlternateRF = bCalcProperties = bCalcMolPercent = bCalcRTEndpoints = bCalcRMR = true;

			if ((nChange & EChange.eChgRetentionTime) != 0)
				bCalcRTEndpoints = true;

			if ((nChange & EChange.eChgKnownConc) != 0)
				bCalcRelativeRF = bCalcAlternateRF = bCalcMolPercent = true;

			if ((nChange & EChange.eChgMeasuredValue) != 0)
				bCalcRelativeRF = bCalcAlternateRF = true;

			if ((nChange & EChange.eChgMolWeight) != 0)
				bCalcAlternateRF = bCalcMolPercent = true;

			if ((nChange & EChange.eChgRelDensity) != 0)
				bCalcAlternateRF = bCalcMolPercent = true;

			if ((nChange & EChange.eChgNParaffin) != 0)
				bCalcAlternateRF = true;

			if (bCalcRTEndpoints)
			{
				ClearRTEndpoints();
				CalcRTEndpoints();
			}
			if (bCalcRMR)
			{
				ClearCorrectionBase();
				// This moves the correction base back to the C7 normal paraffin, even if another
				// peak was chosen through UpdateCorrectionBase.
				ResponseCorrPeak rcp = SetCorrectionBase(nDefaultCarbon);
				if (rcp == null)
					bCorrectionBaseAvail = false;
			}
			if (bCalcProperties)
			{
				ClearProperties();
				int nRet = FillProperties();
				if (nRet != Constants.RFCERR_NONE)
					bCalcPropertiesAvail = false;
			}
			if (bCalcMolPercent)
			{
				ClearMolPercent();
				bCalcMolPercentAvail = bCalcPropertiesAvail;
				if (bCalcMolPercentAvail)
				{
					int nRet = CalcMolPercent();
					if (nRet != Constants.RFCERR_NONE)
						bCalcMolPercentAvail = false;
				}
			}
			if (bCalcRelativeRF)
			{
				ClearRelativeRF();
				bCalcRelativeRFAvail = bCorrectionBaseAvail;
				if (bCalcRelativeRFAvail)
				{
					int nRet = CalcRelativeRF();
					if (nRet != Constants.RFCERR_NONE)
						bCalcRelativeRFAvail = false;
				}
			}
			if (bCalcAlternateRF)
			{
				ClearAlternateRF();
				bCalcAlternateRFAvail = bCalcPropertiesAvail && bCalcMolPercentAvail;
				if (bCalcAlternateRFAvail)
				{
					int nRet = CalcCurrAlternateRF();
					if (nRet != Constants.RFCERR_NONE)
						bCalcAlternateRFAvail = false;
				}
			}
		}

		/// <summary>
		/// Known concentrations must sum to 100 within the SumTolerance of the ancestor
		/// ResponseCorrMethod. Mol percent is KnownConc*RelDensity/MolWeight, normalised to 100.
		/// Example: concentrations 50/50, densities 0.7/0.7 and weights 100/50 give raw values 0.35
		/// and 0.7, which become 33.3 and 66.7. A single peak without positive concentration,
		/// density or weight fails the whole calculation.
		/// </summary>
		private int CalcMolPercent()
		{
			if (m_bMolPercent)
				return Constants.RFCERR_NONE;
			m_bMolPercent = false;

			double dSum = 0;
			foreach (ResponseCorrPeak rcp in this)
			{
				if (
					Utils.MathEx.DoubleCompare(rcp.KnownConc, 0) <= 0 ||
					Utils.MathEx.DoubleCompare(rcp.RelDensity, 0) <= 0 ||
					Utils.MathEx.DoubleCompare(rcp.MolWeight, 0) <= 0
				)
				{
					return Constants.RFCERR_MOLPCPROP;
				}
				dSum += rcp.KnownConc;
			}
			ResponseCorrMethod meth = ((IChild)this).GetAncestor(typeof(ResponseCorrMethod)) as ResponseCorrMethod;
			if (Math.Abs(dSum - 100) > meth.SumTolerance)
				return Constants.RFCERR_LVOLNOT100;

			dSum = 0;
			foreach (ResponseCorrPeak rcp in this)
			{
				double dVal = rcp.KnownConc * rcp.RelDensity / rcp.MolWeight;
				rcp.MolPercent = dVal;
				dSum += dVal;
			}
			if (Utils.MathEx.DoubleCompare(dSum, 0) <= 0)
				return Constants.RFCERR_MOLPCPROP;

			foreach (ResponseCorrPeak rcp in this)
				rcp.MolPercent = rcp.MolPercent * 100.0 / dSum;

			m_bMolPercent = true;

			return Constants.RFCERR_NONE;
		}

		/// <summary>
		/// Example: a base RF of 2.0 and a peak RF of 4.0 give 0.5, and the base itself gets 1.
		/// Peaks with a non-positive RF get 0.
		/// </summary>
		private int CalcRelativeRF()
		{
			ResponseCorrPeak rcp = this.FirstOrDefault(p => p.CorrectionBase);
			if (rcp == null)
				return Constants.RFCERR_NOHEPTANE;

			double dBaseRF = rcp.ResponseFactor;
			if (Utils.MathEx.DoubleCompare(dBaseRF, 0) <= 0)
				return Constants.RFCERR_REFNORF;

			foreach (ResponseCorrPeak p in this)
			{
				if (Utils.MathEx.DoubleCompare(p.ResponseFactor, 0) > 0)
					p.RelativeRF = dBaseRF / p.ResponseFactor;
				else
					p.RelativeRF = 0;
			}

			return Constants.RFCERR_NONE;
		}

		/// <summary>
		/// Fits RMR = slope*molWeight + intercept to the points from GetNParaffins, which needs at
		/// least two of them; the r-squared value is not used.
		/// </summary>
		private int CalcRMR()
		{
			if (m_bRMR)
				return Constants.RFCERR_NONE;
			m_bRMR = false;

			List<double> molWeight = new List<double>();
			List<double> rmr = new List<double>();
			int nRet = GetNParaffins(molWeight, rmr);
			if (nRet != Constants.RFCERR_NONE)
				return nRet;

			double rsqr;
			Utils.MathEx.LinearFit(molWeight, rmr, out m_dRMRIntercept, out m_dRMRSlope, out rsqr);

			m_bRMR = true;

			return Constants.RFCERR_NONE;
		}

		/// <summary>
		/// Only peaks flagged Alternate are recomputed. A peak that fails has its AlternateRF
		/// zeroed and its flag cleared, and the loop goes on, so the last failure code is the one
		/// returned.
		/// </summary>
		private int CalcCurrAlternateRF()
		{
			int nRet = Constants.RFCERR_NONE;
			foreach (ResponseCorrPeak p in this)
			{
				if (p.Alternate)
				{
					int nRetTemp = CalcAlternateRF(p);
					if (nRetTemp != Constants.RFCERR_NONE)
					{
						nRet = nRetTemp;
						p.AlternateRF = 0.0;
						p.Alternate = false;
					}
				}
			}
			return nRet;
		}

		/// <summary>
		/// Can flag a new correction base as a side effect. The factor is
		/// MolWt*BaseRelDens/(BaseMolWt*RMR*RelDens), where RMR comes from the fit. Example: a peak
		/// with weight 58 and density 0.56, a base with weight 100 and density 0.68, slope 0.01 and
		/// intercept 0 give RMR 0.58, so the factor is 39.44/32.48 ≈ 1.214.
		/// </summary>
		public int CalcAlternateRF(ResponseCorrPeak rcp)
		{
			ResponseCorrPeak rcpCorrectionBase = this.FirstOrDefault(p => p.CorrectionBase);
			if (rcpCorrectionBase == null)
				rcpCorrectionBase = SetCorrectionBase(nDefaultCarbon);
			if (rcpCorrectionBase == null)
				return Constants.RFCERR_NOHEPTANE;

			int nRet = CalcRMR(); //lazy evaluates if necessary
			if (nRet != Constants.RFCERR_NONE)
				return nRet;

			double dBaseMolWt = rcpCorrectionBase.MolWeight;
			double dBaseRelDens = rcpCorrectionBase.RelDensity;
			if (Utils.MathEx.DoubleCompare(dBaseMolWt, 0) <= 0)
				return Constants.RFCERR_REFNOMOLWT;
			if (Utils.MathEx.DoubleCompare(dBaseRelDens, 0) <= 0)
				return Constants.RFCERR_REFNODENS;
			if (rcp == null || (Utils.MathEx.DoubleCompare(m_dRMRSlope, 0) == 0 && Utils.MathEx.DoubleCompare(m_dRMRIntercept, 0) == 0))
				return Constants.RFCERR_LINEARREGR;

			ResponseCorrPeak rcpNormalPar = FindNormalParaffin(nIsoButaneCarbon);
			ResponseCorrPeak rcpIsoPar = FindIsoButane();

			double dMolWt = rcp.MolWeight;
			double dRelDens = rcp.RelDensity;
			if (Utils.MathEx.DoubleCompare(dMolWt, 0) <= 0)
				return Constants.RFCERR_PKNOMOLWT;
			if (Utils.MathEx.DoubleCompare(dRelDens, 0) <= 0)
				return Constants.RFCERR_PKNODENS;

			double dRMR = dMolWt * m_dRMRSlope + m_dRMRIntercept;
			double dC = 1.0;
			double dAltFactor = dMolWt * dC * dBaseRelDens / (dBaseMolWt * dRMR * dRelDens);

			rcp.AlternateRF = dAltFactor;

			if (rcp == rcpIsoPar && rcpNormalPar != null)
				rcpIsoPar.AlternateRF = dAltFactor;

			rcp.Alternate = true;

			return Constants.RFCERR_NONE;
		}

		/// <summary>
		/// The carbon count is estimated from the weight by assuming CnH2n+2; a weight of exactly
		/// 4C+10H yields 4. The method returns the first peak within 4 of the C4 normal paraffin's
		/// weight (or 4C+10H if that weight is not positive) whose estimate is 4, skipping the
		/// normal paraffin itself. It returns null when no C4 normal paraffin exists.
		/// </summary>
		private ResponseCorrPeak FindIsoButane()
		{
			ResponseCorrPeak rcpNormalPar = FindNormalParaffin(nIsoButaneCarbon);
			if (rcpNormalPar == null)
				return null;

			double dBaseMolWt = rcpNormalPar.MolWeight;
			if (Utils.MathEx.DoubleCompare(dBaseMolWt, 0) <= 0)
				dBaseMolWt = nIsoButaneCarbon * Constants.ATOMIC_WT_C + 10 * Constants.ATOMIC_WT_H;

			foreach (ResponseCorrPeak rcp in this)
			{
				int nC = (int)Math.Round((rcp.MolWeight - 2.0 * Constants.ATOMIC_WT_H) / (Constants.ATOMIC_WT_C + 2.0 * Constants.ATOMIC_WT_H));
				if (Math.Abs(rcp.MolWeight - dBaseMolWt) <= 4.0 && nC == nIsoButaneCarbon && rcp != rcpNormalPar)
				{
					return rcp;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the first peak whose name PhysicalProperty recognises as a normal paraffin with
		/// nCarbon carbons.
		/// </summary>
		private ResponseCorrPeak FindNormalParaffin(int nCarbon)
		{
			if (nCarbon < 1)
				return null;

			foreach (ResponseCorrPeak rcp in this)
			{
				int nTemp = 0;
				if (PhysicalProperty.GetNormalParaffin(rcp.Name, out nTemp) && nCarbon == nTemp)
				{
					return rcp;
				}
			}

			return null;
		}

		/// <summary>
		/// Every peak is unflagged first, so when no match is found, no base remains and null is
		/// returned.
		/// </summary>
		private ResponseCorrPeak SetCorrectionBase(int nCarbon)
		{
			foreach (ResponseCorrPeak rcp in this)
				rcp.CorrectionBase = false;

			ResponseCorrPeak rcpCorrBase = FindNormalParaffin(nCarbon);
			if (rcpCorrBase != null)
				rcpCorrBase.CorrectionBase = true;

			return rcpCorrBase;
		}

		/// <summary>
		/// A failed lookup records RFCERR_PCINCOMP and keeps the peak's previous value, while the
		/// loop goes on. m_bProperties is still set, so later calls return success until
		/// ClearProperties runs.
		/// </summary>
		private int FillProperties()
		{
			if (m_bProperties)
				return Constants.RFCERR_NONE;
			m_bProperties = false;

			int nRet = Constants.RFCERR_NONE;
			foreach (ResponseCorrPeak rcp in this)
			{
				double dMolWt = 0;
				if (PhysicalProperty.GetMolWeight(rcp.Name, out dMolWt))
					rcp.MolWeight = dMolWt;
				else
					nRet = Constants.RFCERR_PCINCOMP;

				double dRelDens = 0;
				if (PhysicalProperty.GetRelDensity(rcp.Name, out dRelDens))
					rcp.RelDensity = dRelDens;
				else
					nRet = Constants.RFCERR_PCINCOMP;

				int nTemp = 0;
				rcp.NParaffin = PhysicalProperty.GetNormalParaffin(rcp.Name, out nTemp);
			}

			m_bProperties = true;

			return nRet;
		}

		/// <summary>
		/// Enabled peaks are walked from the latest retention time to the earliest. The latest gets
		/// RT_MAX, and each earlier one gets the midpoint to the next later enabled peak. Example:
		/// enabled RTs 1, 3 and 7 give RT_MAX, 5 and 2. Disabled peaks get RT_NONE and take no part
		/// in midpoints.
		/// </summary>
		public void CalcRTEndpoints()
		{
			bool bInit = false;
			double dPrevRetTime = 0;
			List<ResponseCorrPeak> sortedList = this.OrderBy(p => p.RetentionTime).ToList();
			for (int i = sortedList.Count - 1; i >= 0; i--)
			{
				ResponseCorrPeak p = sortedList[i];
				p.RTEndpoint = Constants.RT_NONE;

				if (!p.Enabled)
					continue;

				if (!bInit)
				{
					p.RTEndpoint = Constants.RT_MAX;
					bInit = true;
				}
				else
				{
					double dRTEndpoint = (dPrevRetTime + p.RetentionTime) / 2;
					p.RTEndpoint = dRTEndpoint;
				}
				dPrevRetTime = p.RetentionTime;
			}
		}

		/// <summary>
		/// Resets only the fit and the flags; peak values are left as they are.
		/// </summary>
		private void ClearCalcCache()
		{
			m_dRMRSlope = m_dRMRIntercept = 0.0;
			m_bRMR = m_bProperties = m_bMolPercent = false;
		}

		private void ClearAll()
		{
			ClearCalcCache();
			ClearMolPercent();
			ClearRelativeRF();
			ClearAlternateRF();
			ClearCorrectionBase();
			ClearProperties();
			ClearRTEndpoints();
		}

		private void ClearMolPercent()
		{
			foreach (ResponseCorrPeak rcp in this)
				rcp.MolPercent = 0.0;
			m_bMolPercent = false;
		}

		private void ClearRelativeRF()
		{
			foreach (ResponseCorrPeak rcp in this)
				rcp.RelativeRF = 0.0;
		}

		private void ClearAlternateRF()
		{
			foreach (ResponseCorrPeak rcp in this)
				rcp.AlternateRF = 0.0;
			// Clearing m_bRMR forces the next CalcAlternateRF to fit again.
			m_bRMR = false;
		}

		private void ClearCorrectionBase()
		{
			foreach (ResponseCorrPeak rcp in this)
				rcp.CorrectionBase = false;
		}

		private void ClearProperties()
		{
			foreach (ResponseCorrPeak rcp in this)
			{
				rcp.NParaffin = false;
				rcp.MolWeight = 0.0;
				rcp.RelDensity = 0.0;
			}
			m_bProperties = false;
		}

		public void ClearRTEndpoints()
		{
			foreach (ResponseCorrPeak rcp in this)
				rcp.RTEndpoint = Constants.RT_NONE;
		}

		/// <summary>
		/// Removes every peak without undo and then resets the caches and any per-peak values.
		/// </summary>
		internal void Reset()
		{
			ClearWithoutUndo();
			ClearAll();
		}

		/// <summary>
		/// On failure both lists are emptied, so callers never receive a partial point set.
		/// </summary>
		public bool GetLinearization(List<double> molWt, List<double> rmr)
		{
			int nRet = GetNParaffins(molWt, rmr);

			if (nRet != Constants.RFCERR_NONE || molWt.Count != rmr.Count || molWt.Count < 1)
			{
				molWt.Clear();
				rmr.Clear();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Needs NParaffin from FillProperties and MolPercent from CalcMolPercent. For each
		/// n-paraffin with at least 5 carbons and positive mol percent, area and weight, in
		/// ascending weight order, RMR is area*baseMol%/(baseArea*mol%). Example: base area 1000,
		/// base 10%, peak area 600, peak 5% give 1.2.
		/// </summary>
		private int GetNParaffins(List<double> molWt, List<double> rmr)
		{
			molWt.Clear();
			rmr.Clear();

			ResponseCorrPeak rcpCorrectionBase = this.FirstOrDefault(p => p.CorrectionBase);
			if (rcpCorrectionBase == null)
				rcpCorrectionBase = SetCorrectionBase(nDefaultCarbon);
			if (rcpCorrectionBase == null)
				return Constants.RFCERR_NOHEPTANE;

			double dBaseArea = rcpCorrectionBase.MeasuredValue;
			double dBaseMolPercent = rcpCorrectionBase.MolPercent;
			if (Utils.MathEx.DoubleCompare(dBaseArea, 0) <= 0)
				return Constants.RFCERR_REFNOAREA;
			if (Utils.MathEx.DoubleCompare(dBaseMolPercent, 0) <= 0)
				return Constants.RFCERR_REFNOMOLPC;

			foreach (ResponseCorrPeak p in this.OrderBy(p => p.MolWeight))
			{
				if (!p.NParaffin)
					continue;

				int nCarbon = 0;
				PhysicalProperty.GetNormalParaffin(p.Name, out nCarbon);
				if (nCarbon < 5)
					continue;

				double dMolPercent = p.MolPercent;
				double dArea = p.MeasuredValue;
				double dMolWt = p.MolWeight;
				if (
					Utils.MathEx.DoubleCompare(dMolPercent, 0) > 0 && 
					Utils.MathEx.DoubleCompare(dArea, 0) > 0 &&
					Utils.MathEx.DoubleCompare(dMolWt, 0) > 0
				)
				{
					molWt.Add(dMolWt);
					rmr.Add(dArea * dBaseMolPercent / (dBaseArea * dMolPercent));
				}
			}

			// With fewer than two points no line can be fitted; the collected points stay in the
			// lists.
			if (molWt.Count < 2)
				return Constants.RFCERR_MINPARAFFIN;

			return Constants.RFCERR_NONE;
		}

		/// <summary>
		/// A null argument changes nothing. Relative RF is recomputed against the new base and
		/// cleared if that fails.
		/// </summary>
		public void UpdateCorrectionBase(ResponseCorrPeak correctionBase)
		{
			if (correctionBase != null)
			{
				ClearCorrectionBase();
				correctionBase.CorrectionBase = true;
				if (CalcRelativeRF() != Constants.RFCERR_NONE)
					ClearRelativeRF();
			}
		}

		/// <summary>
		/// Layout is a tag string, version 1, the count, then each peak in list order; the reading
		/// constructor expects this same order.
		/// </summary>
		internal void WriteBinary(BinaryWriter bw)
		{
			EZChromBinaryUtilities.WriteString(bw, "[CResponseCorrPeakArray]");
			uint objectVersion = 1;
			bw.Write(objectVersion);

			bw.Write(Count);
			foreach (ResponseCorrPeak rcp in this)
				rcp.WriteBinary(bw);
		}

		/// <summary>
		/// Adds one element holding the version and count, with each peak's own element nested
		/// inside it.
		/// </summary>
		internal void WriteXml(XElement parent)
		{
			uint objectVersion = 1;
			XElement xl = new XElement("ResponseCorrPeakArray",
				new XAttribute("ObjectVersion", objectVersion),
				new XAttribute("Size", Count));
			foreach (ResponseCorrPeak rcp in this)
				rcp.WriteXml(xl);
			parent.Add(xl);
		}

		internal static ResponseCorrPeakArray NewResponseCorrPeakArray()
		{
			return new ResponseCorrPeakArray();
		}

		internal static ResponseCorrPeakArray GetResponseCorrPeakArray(BinaryReader br)
		{
			return new ResponseCorrPeakArray(br);
		}

		/// <summary>
		/// The tag string is read but not checked; any version other than 1 throws.
		/// </summary>
		private ResponseCorrPeakArray(BinaryReader br)
		{
			MarkAsChild();

			EZChromBinaryUtilities.ReadString(br);
			uint objVer = br.ReadUInt32();
			if (objVer != 1)
				throw (new System.Exception("Invalid ResponseCorrPeakArray object version."));
			int nCount = br.ReadInt32();
			for (int i = 0; i < nCount; i++)
				this.Add(ResponseCorrPeak.GetResponseCorrPeak(br));
		}

		#region private implementation

		/// <summary>
		/// MarkAsChild marks the list as a CSLA child, so it is handled through its parent object.
		/// </summary>
		private ResponseCorrPeakArray()
		{
			MarkAsChild();
		}
		#endregion
	}
}
