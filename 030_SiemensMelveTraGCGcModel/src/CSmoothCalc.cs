/*
 * Smoothing and noise-measurement routines for integer detector traces. Smooth walks a method's
 * enabled items over a working copy of the trace and cuts out each item's index range. It hands
 * the range to ConvolutionSmooth (boxcar, Gaussian or Savitzky-Golay weights from
 * CreateSmoothingPoints) or to WaveletDenoise (shifted Haar transforms with coefficient
 * thresholding), then writes the result back. MeasureNoise slides a window in step-sized blocks
 * over a range, grows low-noise regions around the quietest windows and picks a representative
 * position. Error codes are not stored; SetErrorCode turns every code but eNoError into false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
	/// <summary>
	/// Чистые функции математики, не связанные с общим состоянием.
	/// </summary>
	internal class CSmoothCalc
	{
		/// <summary>
		/// Codes handed to SetErrorCode; eMinError and eMaxError alias the lowest and highest codes
		/// (-2 and 43) to mark the range, so values are not unique.
		/// </summary>
		internal enum EErrors : int
		{
			eMinError = -2,
			eBadStreamRead = -2,
			eOutOfMemory = -1,
			eNoError = 0,
			eError = 1,
			eNoConverter = 2,
			eDataStreamsMissing = 3,
			eNoPeakResultArray = 4,
			eNoDataStream = 5,
			eBadStreamWrite = 11,
			eUnsupportedVersion = 14,
			eNoiseStartStopTime = 29,
			eSmoothingPoints = 32,
			eNoDetectorID = 37,
			eUnsmoothData = 38,
			eUnknownSmoothFunc = 39,
			eUnknownNoiseCalc = 40,
			eUnknownConvolution = 41,
			eUnknownWavelet = 42,
			eWaveletCoeff = 43,
			eMaxError = 43
		}
		/// <summary>
		/// Thirteen-entry table that CenterWeight interpolates over; the entries rise from first to
		/// last.
		/// </summary>
		private static double[] g_aCenterWeight = new double[] { 0.0001, 0.00317, 0.03265, 0.111, 0.275, 0.561, 1.001, 1.709, 3.86, 8.19, 21.2, 42.9, 100 };
		/// <summary>
		/// Population standard deviation from a sum dX, a sum of squares dX2 and a count x:
		/// variance = (dX2 - dX²/x)/x, and a variance that rounding drives to zero or below yields
		/// 0. Example: samples 1, 2, 3 give (14 - 36/3)/3 = 0.667, so about 0.816.
		/// </summary>
		private static double RMSSqrt(double dX, double dX2, double x)
		{
			double dX_tmp = (dX2 - dX * dX / x) / x;
			return (dX_tmp <= 0.0) ? (0.0) : (Math.Sqrt(dX_tmp));
		}

		/// <summary>
		/// Clamps d to [0, 1], scales it onto the table's 12 intervals and interpolates linearly
		/// between neighbours. Example: d = 0.5 gives position 6.0, i = 6, dw = 1, so entry 6
		/// (1.001) is returned; d = 1 lands on i = 12, which has no right neighbour and returns the
		/// last entry.
		/// </summary>
		private static double CenterWeight(double d)
		{
			d = (d < 0.0) ? (0.0) : (d > 1.0) ? (1.0) : (d);
			d *= g_aCenterWeight.Length - 1;
			int i = Convert.ToInt32(Math.Floor(d));
			double dw = 1.0 - (d - i);
			return (i + 1 >= g_aCenterWeight.Length) ? (g_aCenterWeight[i]) : ((g_aCenterWeight[i] * dw + g_aCenterWeight[i + 1] * (1.0 - dw)));
		}

		/// <summary>
		/// Returns true only for eNoError, so "return SetErrorCode(code)" is the way callers fail
		/// with false.
		/// </summary>
		private static Boolean SetErrorCode(EErrors nError)
		{
			return nError == EErrors.eNoError;
		}
		/// <summary>
		/// Fills pFactor with 2r+1 weights centred on index r, where r = (length-1)/2; an even
		/// length leaves the last slot untouched, and a length under 3, null or an unknown function
		/// fails. Savitzky-Golay uses the quadratic smoothing formula, e.g. r = 2 yields -3, 12,
		/// 17, 12, -3 over 35.
		/// </summary>
		private static Boolean CreateSmoothingPoints(Common.SmoothFunctionType nFunction, ref double[] pFactor)
		{
			if (pFactor == null) return SetErrorCode(EErrors.eSmoothingPoints);
			long count = pFactor.Length;
			long r = (count - 1) / 2;
			count = 2 * r + 1;
			if (r < 1) return SetErrorCode(EErrors.eSmoothingPoints);

			const double epsilon = 0.00001;

			if (nFunction == Common.SmoothFunctionType.Boxcar)
			{
				for (long i = 0; i < count; i++) pFactor[i] = 1.0 / Convert.ToDouble(count);
				return true;
			}
			else if (nFunction == Common.SmoothFunctionType.Gaussian)
			{
				// Fixed-point iteration for the sigma at which the normal density at distance r+1
				// equals epsilon, exp(-(r+1)²/2σ²)/(σ√2π) = epsilon, so the kernel fades to about
				// epsilon just past its edge; 2.5066... is √(2π).
				double dSigma = 1, dSigmaTmp = dSigma, dSqrt2PI = 2.506628274631;
				do
				{
					dSigmaTmp = dSigma;
					dSigma = Math.Sqrt(Convert.ToDouble((r + 1) * (r + 1)) / 2 / (Math.Log(1 / dSqrt2PI / dSigma) - Math.Log(epsilon)));
				} while (Math.Abs(dSigma - dSigmaTmp) > 1e-15);

				double gdSum = 0;
				for (long i = -r; i <= r; ++i)
				{
					pFactor[i + r] = 1.0 / dSqrt2PI / dSigma * Math.Exp(-Convert.ToDouble(i * i) / 2.0 / dSigma / dSigma);
					gdSum += pFactor[i + r];
				}
				// Normalises so the truncated kernel sums to 1 and smoothing keeps the signal
				// level.
				for (long i = -r; i <= r; ++i) pFactor[i + r] *= 1.0 / gdSum;
				return true;
			}
			else if (nFunction == Common.SmoothFunctionType.SavitzkyGolay)
			{
				for (long i = -r; i <= r; ++i) pFactor[i + r] = Convert.ToDouble(3 * (3 * r * r + 3 * r - 1 - 5 * i * i)) / Convert.ToDouble((2 * r - 1) * (2 * r + 1) * (2 * r + 3));
				return true;
			}
			else return SetErrorCode(EErrors.eUnknownConvolution);
		}

		/// <summary>
		/// Smooths pData in place with a symmetric kernel of radius (Parameter-1)/2. Results queue
		/// in pSum (radius+1 values) and each is written radius samples behind the centre being
		/// computed, so every read of pData[k+j] still sees unsmoothed input. Needs at least 3
		/// samples and more samples than Parameter.
		/// </summary>
		internal static Boolean ConvolutionSmooth(SmoothItem pItem, Int32[] pData)
		{
			long lTotal = (pData == null) ? 0 : pData.LongLength;
			if (pData == null || pItem == null) return SetErrorCode(EErrors.eNoDataStream);
			if (lTotal < 3) return SetErrorCode(EErrors.eSmoothingPoints);
			if (pItem.IsConvolution == false) return SetErrorCode(EErrors.eUnknownConvolution);

			long pParameter = pItem.Parameter;
			if ((lTotal <= pParameter) || (pParameter < 3)) return SetErrorCode(EErrors.eSmoothingPoints);

			double[] pFactor = new double[pParameter];
			if (CreateSmoothingPoints(pItem.SmoothFunction, ref pFactor) == false)
			{
				return false;
			}

			long radius = (pParameter - 1) / 2;

			// The leading edge points go into pSum[0..radius-1] first, with the window cut off at
			// index 0 and divided by the sum of the weights actually used, so edge values are not
			// pulled toward zero.
			double[] pSum = new double[radius + 1];
			for (long i = 0; i < radius; ++i)
			{
				double dSum = 0;
				pSum[i] = 0.0;
				for (long j = -i; j <= radius; ++j)
				{
					dSum += pFactor[j + radius];
					pSum[i] += pData[i + j] * pFactor[j + radius];
				}
				pSum[i] = pSum[i] / dSum;
			}

			// Steady state: pSum[radius] gets the full-window value for centre k, the oldest
			// queued value pSum[0] (centre k-radius) is stored, then the queue shifts left by one.
			for (long k = radius; k < lTotal - radius; ++k)
			{
				pSum[radius] = 0.0;
				for (long j = -radius; j <= radius; ++j)
				{
					pSum[radius] += pData[k + j] * pFactor[j + radius];
				}

				// Floor(x + 0.5) rounds half up; this loop clamps to the Int32 range.
				double dRoundFull = pSum[0] + 0.5;
				if (dRoundFull > (Double)Int32.MaxValue)
				{
					pData[k - radius] = Int32.MaxValue;
				}
				else if (dRoundFull < (Double)Int32.MinValue)
				{
					pData[k - radius] = Int32.MinValue;
				}
				else
				{
					pData[k - radius] = Convert.ToInt32(Math.Floor(dRoundFull));
				}

				for (long i = 0; i < radius; ++i)
				{
					pSum[i] = pSum[i + 1];
				}
			}

			// Trailing edge: windows are cut off at the last sample and renormalised like the
			// leading edge while the queue keeps writing radius places behind.
			for (long i = lTotal - radius; i < lTotal; ++i)
			{
				pSum[radius] = 0.0;
				double dSum = 0;
				for (long j = -radius; j < lTotal - i; ++j)
				{
					dSum += pFactor[j + radius];
					pSum[radius] += pData[i + j] * pFactor[j + radius];
				}
				pSum[radius] = pSum[radius] / dSum;
				pData[i - radius] = Convert.ToInt32(Math.Floor(pSum[0] + 0.5));

				for (long j = 0; j < radius; ++j)
				{
					pSum[j] = pSum[j + 1];
				}
			}

			// Flushes the radius values still queued into the last radius samples.
			for (long k = 0; k < radius; ++k)
			{
				pData[(lTotal - radius) + k] = Convert.ToInt32(Math.Floor(pSum[k] + 0.5));
			}

			return true;
		}

		/// <summary>
		/// Denoises dwSize samples from pDataIndex in place by averaging up to 30 cycle-shifted
		/// wavelet reconstructions. Parameter is the percentage of coefficients to discard, capped
		/// at 99.9; below 0.1 the method returns false with the data untouched.
		/// </summary>
		internal static Boolean WaveletDenoise(SmoothItem pItem, List<Int32> pData, Int32 pDataIndex, Int32 dwSize)
		{
			if (pData == null || pData.Count == 0 || pItem == null) return SetErrorCode(EErrors.eNoDataStream);
			if (dwSize < 3) return SetErrorCode(EErrors.eSmoothingPoints);
			if (!pItem.IsWavelet) return SetErrorCode(EErrors.eUnknownWavelet);

			Common.SmoothFunctionType function = pItem.SmoothFunction;
			Boolean bHaar = (function == Common.SmoothFunctionType.Wavelet);
			Boolean isSuccess = true;
			Double pListPercent = pItem.Parameter;
			if (pListPercent > 99.9) pListPercent = 99.9;
			if (pListPercent < 0.1) return false;

			Int32 dwNShift = 30;
			if (dwNShift < 1) dwNShift = 1;
			// p2 is the smallest power of two above dwSize + 29: for dwSize = 100, log2(129.5) ≈
			// 7.02, floor 7, plus 1, so p2 = 256.
			Int32 p2 = 1 << Convert.ToInt32(Math.Floor(Math.Log(Convert.ToDouble((dwSize + dwNShift) - 0.5)) / Math.Log(2)) + 1);
			// Number of largest coefficients to keep, at least 2; dwSize = 100 and Parameter 90
			// give round(100 · 10/100) = 10.
			Int32 p2keepngreatest = Convert.ToInt32(Math.Floor((Convert.ToDouble(dwSize) * Convert.ToDouble(100.0 - pListPercent) / 100.0) + 0.5));
			if (p2keepngreatest < 2) p2keepngreatest = 2;

			// The padded buffer holds p2 + 29 values so every shift ishift in 0..29 has a full
			// p2-long window starting at ishift; with dwSize = 100 it is 285 long and the data sit
			// at offset (285-100)/2 = 92.
			Int32 tempdwSize = p2 + dwNShift - 1;
			Int32 filterwidthby2 = (tempdwSize - dwSize) / 2;
			Int32 filterwidthby2max = filterwidthby2 + dwSize;
			Single correction = 0;
			Single[] pTemp = new Single[tempdwSize];
			Single[] Larr = new Single[dwSize];
			for (Int32 i = 0; i < dwSize; ++i)
			{
				Larr[i] = 0;
			}

			Int32 ishift;
			for (ishift = 0; ishift < (dwNShift); ++ishift)
			{
				Int32 l;
				// Padding repeats the first and last sample, so the transform sees no jump to zero
				// at the ends.
				for (l = 0; l < filterwidthby2; ++l) pTemp[l] = Convert.ToSingle(pData[pDataIndex]);
				for (l = filterwidthby2; l < filterwidthby2max; ++l) pTemp[l] = Convert.ToSingle(pData[pDataIndex + (l - filterwidthby2)]);
				for (l = filterwidthby2max; l < tempdwSize; ++l) pTemp[l] = Convert.ToSingle(pData[pDataIndex + (dwSize - 1)]);

				Int32 wavelet2Dresolution = ishift;
				// Full forward decomposition: Haar on the window's first n2 values for n2 = p2,
				// p2/2, ..., 2 leaves the coarsest averages in front and details behind.
				for (Int32 n2 = p2; n2 >= 2; n2 = n2 >> 1)
				{
					if (bHaar) isSuccess = Haar(pTemp, wavelet2Dresolution, n2, true);
					else isSuccess = Pwt(pTemp, wavelet2Dresolution, n2, pItem.Wavelet, true);
					if (isSuccess == false) break;
				}
				if (isSuccess == false) break;

				// The threshold is taken once, from the first shift, as the value at zero-based
				// rank p2 − keep among the absolute coefficients (rank 246 for p2 = 256, keep 10);
				// later shifts reuse it, and a result of exactly 0 is recomputed on the next
				// shift.
				if (correction == 0) correction = SelectSmallest(pTemp, wavelet2Dresolution, p2, p2 - p2keepngreatest);

				// Zeroes coefficients strictly below the threshold; the inverse below then runs
				// from n2 = 2 upward, reversing the forward order.
				for (l = 0; l < p2; ++l)
					if (Math.Abs(pTemp[wavelet2Dresolution + l]) < correction)
						pTemp[wavelet2Dresolution + l] = 0f;

				for (Int32 n2 = 2; n2 <= p2; n2 = n2 << 1)
				{
					if (bHaar) isSuccess = Haar(pTemp, wavelet2Dresolution, n2, false);
					else isSuccess = Pwt(pTemp, wavelet2Dresolution, n2, pItem.Wavelet, false);
					if (isSuccess == false) break;
				}
				if (isSuccess == false) break;

				// Accumulates the data part of each reconstruction; ishift ends as the count of
				// completed shifts and divides the sum.
				for (l = 0; l < dwSize; ++l) Larr[l] += pTemp[l + filterwidthby2];
			}
			for (Int32 l = 0; l < dwSize; ++l)
			{
				pData[pDataIndex + l] = (Int32)Math.Floor((Double)(Larr[l]) / (Double)ishift + 0.5);
			}
			return isSuccess;
		}


		/// <summary>
		/// One Haar level on pData[startIndex .. startIndex+dwSize): forward writes scaled pair
		/// sums to the first half and pair differences to the second, inverse rebuilds the pairs
		/// from those halves. The 1/√2 factor makes the directions undo each other. dwSize is
		/// expected even; results go through pNew so in-place reads are not overwritten.
		/// </summary>
		private static Boolean Haar(Single[] pData, Int32 startIndex, Int32 dwSize, Boolean bForward)
		{
			if (pData == null || dwSize == 0) return SetErrorCode(EErrors.eNoDataStream);
			if (dwSize < 2) return true;

			Single[] pNew = new Single[dwSize];
			Int32 l, half = dwSize >> 1;

			if (bForward)
			{
				l = 0;
				for (Int32 j = 0; l < dwSize; ++j)
				{
					pNew[j] = (pData[startIndex + l] + pData[startIndex + l + 1]) * 0.707106769f;
					pNew[j + half] = (pData[startIndex + l] - pData[startIndex + l + 1]) * 0.707106769f;
					l += 2;
				}
			}
			else
			{
				l = 0;
				for (Int32 j = 0; l < dwSize; ++j)
				{
					pNew[l] = (pData[startIndex + j] + pData[startIndex + j + half]) * 0.707106769f;
					pNew[l + 1] = (pData[startIndex + j] - pData[startIndex + j + half]) * 0.707106769f;
					l += 2;
				}
			}

			for (l = 0; l < pNew.Length; ++l) pData[startIndex + l] = pNew[l];
			return true;
		}

		private static Boolean Pwt(Single[] pData, Int32 startIndex, Int32 dwSize, Wavelet pWavelet, Boolean bForward)
		{
			throw new NotImplementedException("This hasn't been tested as only Haar is supported in EZChrom.");
		}

		/// <summary>
		/// Standard deviation of dwSize samples from nNoiseStart; fewer than 2 samples gives 0.
		/// </summary>
		internal static Double RMSNoise(List<Int32> pData, Int32 nNoiseStart, Int32 dwSize)
		{
			if (dwSize < 2) return 0.0;

			Double dX = Convert.ToDouble(pData[nNoiseStart]), x, dX2 = dX * dX;
			for (Int32 i = 1; i < dwSize; ++i)
			{
				x = Convert.ToDouble(pData[nNoiseStart + i]);
				dX += x;
				dX2 += x * x;
			}
			return RMSSqrt(dX, dX2, dwSize);
		}
		/// <summary>
		/// Subtracts the least-squares line, each fitted value rounded to an integer, and returns
		/// the RMS of the residuals, so a sloping baseline does not count as noise. Returns 0 when
		/// the fit fails.
		/// </summary>
		internal static Double RMSNoiseFit(List<Int32> pData, Int32 nNoiseStart, Int32 dwSize)
		{
			Double dSlope, dIntercept;
			if (LSQFit(pData, nNoiseStart, dwSize, out dIntercept, out dSlope) == false) return 0;

			List<Int32> fit = new List<Int32>(dwSize);
			for (Int32 i = 0; i < dwSize; ++i) fit.Add(0);
			for (Int32 i = 0; i < dwSize; ++i)
			{
				fit[i] = pData[nNoiseStart + i] - Convert.ToInt32(Math.Floor(dIntercept + dSlope * i + 0.5));
			}
			return RMSNoise(fit, 0, dwSize);
		}

		/// <summary>
		/// Line fit over x = 0..dwSize-1: dXmean holds the sum of x, n(n-1)/2, and dXbyY the mean
		/// of x; slope = Σ(x - x̄)·y / Σ(x - x̄)², intercept = (Σy - Σx·slope)/n. Example: data 1,
		/// 3, 5 give x̄ = 1, xSS = 2, slope (−1 + 5)/2 = 2, intercept (9 − 6)/3 = 1.
		/// </summary>
		private static Boolean LSQFit(List<Int32> pData, Int32 nNoiseStart, Int32 dwSize, out Double dIntercept, out Double dSlope)
		{
			dIntercept = 0;
			dSlope = 0;
			if (pData == null) return SetErrorCode(EErrors.eNoDataStream);
			if (dwSize < 2) return false;

			Double dY = 0;
			for (Int32 i = 0; i < dwSize; ++i) dY += Convert.ToDouble(pData[nNoiseStart + i]);

			Double x = dwSize,
				   dXmean = (x - 1) * x / 2,
				   dXbyY = dXmean / x,
				   lsqX;
			Double xSS = 0;
			dSlope = 0;
			for (Int32 i = 0; i < dwSize; ++i)
			{
				lsqX = i - dXbyY;
				xSS += lsqX * lsqX;
				dSlope += lsqX * pData[nNoiseStart + i];
			}
			dSlope /= xSS;

			dIntercept = (dY - dXmean * dSlope) / x;
			return true;
		}
		/// <summary>
		/// Difference between largest and smallest sample in the range; 0 for fewer than 2 samples.
		/// </summary>
		internal static Double PtPNoise(List<Int32> pData, Int32 nNoiseStart, Int32 dwSize)
		{
			if (dwSize < 2) return 0.0;

			Int32 nMin = pData[nNoiseStart], nMax = pData[nNoiseStart];
			for (Int32 i = 1; i < dwSize; ++i)
			{
				if (nMin > pData[nNoiseStart + i]) nMin = pData[nNoiseStart + i];
				if (nMax < pData[nNoiseStart + i]) nMax = pData[nNoiseStart + i];
			}
			return Math.Abs(nMin - nMax);
		}

		/// <summary>
		/// Adds the block sums and square sums from nFrom through nTo inclusive into dX and dX2 and
		/// returns their RMS, using dwTotal as the sample count rather than the block count.
		/// </summary>
		private static Double RMSAdd(Double[] pdX, Double[] pdX2, Int32 nFrom, Int32 nTo, out Double dX, out Double dX2, Int32 dwTotal)
		{
			dX = 0;
			dX2 = 0;
			for (Int32 i = nFrom; i <= nTo; ++i)
			{
				dX += pdX[i];
				dX2 += pdX2[i];
			}
			return RMSSqrt(dX, dX2, dwTotal);
		}

		/// <summary>
		/// True when neighbouring samples are equal too often: a run of equal pairs longer than
		/// nZeroAllowed/2 + 1, or more than nZeroAllowed equal pairs in total. Example:
		/// nZeroAllowed = 12 gives a limit of 7, so 8 equal pairs in a row or 13 in all.
		/// </summary>
		private static Boolean RMSSkip(List<Int32> pData, Int32 dwStart, Int32 dwSize, Int32 nZeroAllowed)
		{
			if (dwSize < 2) return false;
			Int32 nZeroLimit = nZeroAllowed / 2 + 1, nZeroJump = nZeroLimit;
			for (Int32 i = 1; i < dwSize; ++i)
			{
				if (pData[dwStart + i] == pData[dwStart + i - 1])
				{
					--nZeroAllowed;
					--nZeroJump;
					if (nZeroJump < 0) return true;
				}
				else nZeroJump = nZeroLimit;
			}
			if (nZeroAllowed < 0) return true;
			return false;
		}

		/// <summary>
		/// Applies nOrder finite differences in place, one order per recursion: even orders take
		/// forward differences and zero the last sample, odd orders backward differences and zero
		/// the first. Example: [1, 4, 9] at order 2 becomes [3, 5, 0], then [0, 2, -5]. Order 0 or
		/// fewer than 2 samples returns true unchanged; null or a negative order returns false.
		/// </summary>
		internal static Boolean Derivative(Int32[] pData, Int32 nOrder)
		{
			Int32 total = (pData == null) ? 0 : pData.Length;

			if (pData != null && nOrder >= 0)
			{
				if (nOrder == 0 || total < 2) return true;

				if ((nOrder & 1) == 0)
				{
					for (Int32 i = 0; i < total - 1; ++i)
						pData[i] = pData[i + 1] - pData[i];
					pData[total - 1] = 0;
				}
				else
				{
					for (Int32 i = total - 1; i > 0; --i)
						pData[i] -= pData[i - 1];
					pData[0] = 0;
				}
				return Derivative(pData, nOrder - 1);
			}
			return false;
		}

		/// <summary>
		/// Counts interior samples that are strict local maxima or minima of their two neighbours;
		/// null or fewer than 3 samples gives 0.
		/// </summary>
		public static Int32 CountSpikes(List<Int32> pData, Int32 nStartIndex, Int32 dwCount)
		{
			Int32 nSpikes = 0;
			if (pData != null && dwCount >= 3)
			{
				for (Int32 i = 1; i < dwCount - 1; ++i)
				{
					if ((pData[nStartIndex + i] > pData[nStartIndex + i - 1] && pData[nStartIndex + i] > pData[nStartIndex + i + 1]) ||
						(pData[nStartIndex + i] < pData[nStartIndex + i - 1] && pData[nStartIndex + i] < pData[nStartIndex + i + 1])) ++nSpikes;
				}
			}
			return nSpikes;
		}


		/// <summary>
		/// Looks for a quiet position in pData[startIndex .. startIndex+dwSize); dNoiseWeight,
		/// expected between 0 and 1, trades lower noise against longer regions. Returns a sample
		/// offset from startIndex, -1 for null data or when no region is scored, or 0 when the
		/// sizes are unusable; pMaxStart and pMaxWidth give the chosen region's offset and width.
		/// </summary>
		public static Int32 MeasureNoise(List<Int32> pData, Int32 startIndex, Int32 dwSize, ref Int32 dwWidth, ref Int32 dwStep, Double dNoiseWeight, out Int32 pMaxStart, out Int32 pMaxWidth)
		{
			pMaxStart = 0;
			pMaxWidth = 0;
			Int32 nMinPos = -1;
			if (dwWidth < 3) dwWidth = 60;
			if (dwStep < 1) dwStep = 10;
			if (pData == null) return nMinPos;
			// For short ranges the window shrinks to a tenth of the range (at least 3) and the
			// step to a fifth of the window, and the window is trimmed to a multiple of the step.
			// Example: dwSize = 300 gives width 30, step 6.
			if ((dwSize / 10) < dwWidth)
			{
				dwWidth = (dwSize / 10) < 3 ? 3 : (dwSize / 10);
				dwStep = (dwWidth / 5) < 1 ? 1 : (dwWidth / 5);
			}
			dwWidth -= dwWidth % dwStep;
			if (dwWidth < 3 || dwWidth > dwSize || dwStep > dwSize) return 0;

			Int32 dwArraySize = dwSize / dwStep;
			Double[] pdX = CreateArray<Double>(dwArraySize, 0.0);
			Double[] pdX2 = CreateArray<Double>(dwArraySize, 0.0);
			Int32 k = 0, j = 0;
			while (k + dwStep <= dwSize)
			{
				for (Int32 i = 0; i < dwStep; ++i)
				{
					Double x = Convert.ToDouble(pData[startIndex + k + i]);
					pdX[j] += x;
					pdX2[j] += x * x;
				}
				k += dwStep;
				++j;
			}

			Int32 dwLength = (dwSize + dwStep - dwWidth) / dwStep;
			List<CNoiseEst> pEst = new List<CNoiseEst>(dwLength);
			for (k = 0; k < dwLength; ++k)
				pEst.Add(new CNoiseEst());
			Int32 nZeroRegions = 0;
			Double dX, dX2, dTmp;
			// A window spans dwWidth/dwStep blocks, so dwRightEdge is the offset of its last
			// block; the first dwRightEdge blocks are preloaded so each pass only adds its right
			// block.
			Int32 dwRightEdge = dwWidth / dwStep - 1;
			RMSAdd(pdX, pdX2, 0, dwRightEdge - 1, out dX, out dX2, dwWidth - dwStep);
			Int32 dwDataIndex = 0, dwArrayIndex = 0;
			while (dwDataIndex + dwWidth <= dwSize)
			{
				pEst[dwArrayIndex].Index = dwArrayIndex;
				dX += pdX[dwArrayIndex + dwRightEdge];
				dX2 += pdX2[dwArrayIndex + dwRightEdge];
				pEst[dwArrayIndex].Noise = RMSSqrt(dX, dX2, dwWidth);
				dX -= pdX[dwArrayIndex];
				dTmp = dX2 - pdX2[dwArrayIndex];
				// The running sums are rebuilt from the remaining blocks when dropping a block
				// would leave less than a tenth of dX2, or dX2 exceeds 1e12, to limit cancellation
				// error.
				if (dX2 > 10.0 * dTmp || dX2 > 1e+12)
				{
					dX = dX2 = 0.0;
					RMSAdd(pdX, pdX2, dwArrayIndex + 1, dwArrayIndex + dwRightEdge, out dX, out dX2, dwWidth - dwStep);
				}
				else dX2 = dTmp;
				// Flat windows are marked by negating their noise.
				if (RMSSkip(pData, startIndex + dwDataIndex, dwWidth, dwWidth / 5))
				{
					++nZeroRegions;
					pEst[dwArrayIndex].Noise *= -1.0;
				}
				dwDataIndex += dwStep;
				++dwArrayIndex;
			}

			// If over a quarter of windows are flat and the window is at least 50 samples, flat
			// windows are restored and counted usable; otherwise every window with noise at or
			// below zero gets 1e100 to drop out of the ranking.
			Boolean fSkip = nZeroRegions > 0 && (Convert.ToDouble(nZeroRegions) / dwLength > 0.25) && (dwWidth >= 50);
			for (Int32 i = 0; i < dwLength; ++i)
			{
				if (pEst[i].Noise <= 0.0)
				{
					if (fSkip == true)
					{
						pEst[i].Noise *= -1.0;
						--nZeroRegions;
					}
					else pEst[i].Noise = 1e+100;
				}
			}

			// Candidate count: 15% of usable windows, raised towards 9 but not past usable-1. With
			// too few candidates or a step under 3 the method returns early, leaving pMaxStart and
			// pMaxWidth at 0.
			Int32 dwCount = Convert.ToInt32(Math.Floor((dwLength - nZeroRegions) * 0.15 + 0.5));
			Int32 dwLimit = 9;
			while (dwCount < dwLimit && dwCount < (dwLength - 1 - nZeroRegions)) ++dwCount;

			CNoiseEst[] pBgnd = pEst.ToArray();
			// Ordering follows CNoiseEst's comparison; pTop[0] is the first window in that order.
			QuickSort(pBgnd);
			List<CNoiseEst> pTop = new List<CNoiseEst>(pBgnd);

			if (dwCount < dwLimit || dwStep < 3)
			{
				if (dwCount == 0) return (dwSize - dwWidth / 2) / 2;
				return pTop.First().Index * dwStep;
			}

			Double dBestMax = 1e+100, dBestRem = 1e+100,
				   dWBest = 0.1,
				   gsq = dNoiseWeight * dNoiseWeight, spw = 0.5 * dNoiseWeight + 0.75;
			Int32 dBestW = -1, dBestHiW = -1;
			CNoiseRange pSeen = new CNoiseRange();
			// Each of the first dwCount+1 ranked windows is grown left, then right: a neighbour
			// within ±10% of the previous one is taken as is, otherwise the RMS of all blocks so
			// far is recomputed; growth stops at a neighbour outside dI/20..2·dI or a combined RMS
			// outside dI/20..4·dI.
			for (Int32 i = 0; i <= dwCount; ++i)
			{
				Int32 dwI = pTop[i].Index;
				Double dI = pTop[i].Noise,
					   dWLow = dWBest,
					   dChkLow = dI / 20.0,
					   dChkHi = dI * 2.0,
					   dChkMax = dI * 2.0 * 2.0,
					   dL = dI, dH = dI, dC, dY;
				Int32 u = dwI, d = dwI, dwHiwd;
				CNoiseSpan pSpan;
				// A candidate inside an already grown span restarts from that span's bounds,
				// unless its noise is below 1.1 times the span's lowest recorded noise or the
				// span's noise lies outside dI/20..4·dI.
				if ((pSpan = pSeen.Find(dwI)) != null)
				{
					dH = pSpan.Noise;
					dC = pSpan.LoNoise * (1.0 + dWLow);
					if (dI < dC || dH < dChkLow || dH > dChkMax) continue;
					pSpan.LoNoise = dI;
					u = pSpan.Left;
					d = pSpan.Right;
				}

				Int32 dwTotal = (d - u) * dwStep + dwWidth;
				dX = dX2 = 0.0;
				dH = pEst[u].Noise;
				--u;
				dwHiwd = d + dwRightEdge;
				while (u >= 0)
				{
					dL = dH * (1.0 - dWLow);
					dC = dH * (1.0 + dWLow);
					dH = pEst[u].Noise;
					dwTotal += dwStep;
					if (dH < dChkLow || dH > dChkHi)
					{
						++u;
						break;
					}

					if (dH >= dL && dH <= dC)
					{
						--u;
						continue;
					}

					Double dAddX, dAddX2;
					RMSAdd(pdX, pdX2, u, dwHiwd, out dAddX, out dAddX2, dwTotal);
					dX += dAddX;
					dX2 += dAddX2;
					dY = RMSSqrt(dX, dX2, dwTotal);
					dwHiwd = u - 1;
					if (dY >= dChkLow && dY <= dChkMax)
					{
						--u;
						continue;
					}
					++u;
					break;
				}
				if (u < 0) u = 0;

				dwTotal = (d - u) * dwStep + dwWidth;
				dX = dX2 = 0.0;
				dY = RMSAdd(pdX, pdX2, u, d + dwRightEdge, out dX, out dX2, dwTotal);
				dH = pEst[d].Noise;
				++d;
				dwHiwd = d;
				while (d < dwLength)
				{
					dL = dH * (1.0 - dWLow);
					dC = dH * (1.0 + dWLow);
					dH = pEst[d].Noise;
					dwTotal += dwStep;
					if (dH < dChkLow || dH > dChkHi)
					{
						--d;
						break;
					}

					if (dH >= dL && dH <= dC)
					{
						++d;
						continue;
					}

					Double dAddX, dAddX2;
					RMSAdd(pdX, pdX2, dwHiwd + dwRightEdge, d + dwRightEdge, out dAddX, out dAddX2, dwTotal);
					dX += dAddX;
					dX2 += dAddX2;
					dY = RMSSqrt(dX, dX2, dwTotal);
					dwHiwd = d + 1;
					if (dY >= dChkLow && dY <= dChkMax)
					{
						++d;
						continue;
					}
					--d;
					break;
				}
				if (d >= dwLength) d = dwLength - 1;

				if (d >= u)
				{
					if ((pSpan = pSeen.Add(u, d)) != null)
					{
						dwTotal = (d - u) * dwStep + dwWidth;
						dX = dX2 = 0.0;
						pSpan.Noise = RMSAdd(pdX, pdX2, u, d + dwRightEdge, out dX, out dX2, dwTotal);
						// Score = (spanNoise·(1-g²) + dI·g² + 1)^(0.5g + 0.75) · extra^(-2(1-g)),
						// lower is better, where extra is the span's length beyond one window (at
						// least 1); with g = 0.5 this is (0.75·spanNoise + 0.25·dI + 1)/extra. A
						// new best covering all windows, or g exactly 1, ends the search.
						dY = pSpan.Noise * (1.0 - gsq) + dI * gsq + 1.0;
						pSpan.LoNoise = dI;
						dwTotal -= dwWidth;
						if (dwTotal <= 0) dwTotal = 1;
						dC = Math.Pow(dY, spw);
						dL = Math.Pow(Convert.ToDouble(dwTotal), -2.0 * (1.0 - dNoiseWeight));
						dY = dC * dL;

						if (dY < dBestMax)
						{
							dBestMax = dY;
							dBestW = u;
							dBestHiW = d;
							dBestRem = dI;
							if ((u == 0 && d == dwLength - 1) || dNoiseWeight == 1.0) break;
						}
					}
				}
			}

			Int32 nMaxPos = -1;
			if (dBestW >= 0 && dBestHiW >= 0)
			{
				dX = dX2 = 0.0;
				for (Int32 i = dBestW; i <= dBestHiW; ++i)
				{
					Double x = pEst[i].Noise;
					dX += x;
					dX2 += x * x;
				}
				// The spread of window noises in the best span sets a relative tolerance: twice
				// the spread over the best candidate's noise, at least 0.1, scaled by 2(1-g).
				Double dNoise = RMSSqrt(dX, dX2, dBestHiW - dBestW + 1);

				if (dBestRem > 0.0)
				{
					dNoise = (dNoise * 2.0) / dBestRem;
					dNoise = (dNoise < 0.1) ? (0.1) : (dNoise + 0.000001);
					dNoise *= 2.0 * (1 - dNoiseWeight);
				}
				else dNoise = 1e-6;

				Int32 dwMid = (dBestHiW - dBestW) / 2 + dBestW, pos = -1;
				Double dCorr = 1e+100;
				const Double dWt = 1.0 / 24.0;
				// Windows within tolerance are weighted by log distance from the middle window
				// (weight 1 at the middle via ddW = 1 - log10(dCW)); ends of a span that is not
				// the whole range get weight certainty. Example: g = 0.5 gives dCW = 1.001,
				// certainty ≈ 0.917, loosening end and middle tolerance by about 0.083. With none
				// within tolerance, the span start is used.
				Double dCW = CenterWeight(dNoiseWeight), ddW = 1.0 - Math.Log10(dCW), certainty = (Math.Log10(dCW) + 4.0) * dWt + 0.75;
				double dWM, dWp;
				Boolean fMore = true;
				if (dBestW == 0 && dBestHiW + 1 == dwLength) fMore = false;
				for (Int32 i = dBestW; i <= dBestHiW; ++i)
				{
					dX = (dBestRem > 0.0) ? ((pEst[i].Noise - dBestRem) / dBestRem) : (0.0);
					dWp = (fMore == true && (i == 0 || (i + 1 >= dwLength)) || (i == dwMid)) ? (dNoise + 1.0 - certainty) : (dNoise);
					if (dX > dWp) continue;
					dX += 1.001;
					dWM = Math.Log10(Math.Abs(i - dwMid) + dCW) + ddW;
					if (fMore == true && (i == 0 || (i + 1 == dwLength))) dWM = certainty;
					if (dX * dWM < dCorr)
					{
						pos = i;
						dCorr = dX * dWM;
					}
				}
				nMaxPos = pos < 0 ? dBestW : pos;
			}

			// Block indices become sample offsets relative to startIndex.
			pMaxStart = dBestW * dwStep;
			pMaxWidth = (dBestHiW - dBestW) * dwStep + dwWidth;
			if (nMaxPos >= 0) nMinPos = nMaxPos * dwStep;
			return nMinPos;
		}

		/// <summary>
		/// Applies each enabled, non-noise-calculation item of pMethod to a working copy, in list
		/// order, so later items act on earlier results. A range comes from the item's times or the
		/// whole trace, is clipped at the end, and is skipped unless start precedes stop or, for
		/// convolution, if shorter than Parameter. Failed items leave the copy unchanged; pResult
		/// is rebuilt from the unsmoothed data after each success. Returns null when no item runs.
		/// </summary>
		public static List<Int32> Smooth(ChromStgChan pTrace, SmoothArray pMethod, out UnsmoothArray pResult)
		{
			pResult = null;
			List<Int32> pData = new List<int>(pTrace.TraceData);
			Int32 nCount = pData.Count;
			List<Int32> pTmpData = null;
			Int32 nStartIndex = 0, nStopIndex = 0;
			Boolean isSuccess = true;

			for (Int32 i = 0; i < pMethod.SmoothItemList.Count; ++i)
			{
				SmoothItem pItem = pMethod.SmoothItemList[i];
				if (pItem != null && pItem.Enabled && !pItem.IsNoiseCalc)
				{
					nStartIndex = pTrace.TimeToIndexDP(Convert.ToSingle(pItem.FromTime));
					nStopIndex = pTrace.TimeToIndexDP(Convert.ToSingle(pItem.ToTime));

					if (pItem.EntireTime)
					{
						nStartIndex = 0;
						nStopIndex = nCount - 1;
					}

					if (nStopIndex >= nCount) nStopIndex = nCount - 1;
					if (nStartIndex < nStopIndex)
					{
						Int32 dwTmpSize = nStopIndex - nStartIndex + 1;
						List<Int32> pTmp = new List<Int32>();
						Int32 nParameter = pItem.Parameter;
						if (!pItem.IsConvolution || (dwTmpSize >= nParameter))
						{
							if (pTmpData == null) pTmpData = new List<Int32>(pData);

							// The slice is copied so the smoother works on zero-based indices; it
							// is written back only on success.
							pTmp = pTmpData.Where((value, index) => index >= nStartIndex && index < nStartIndex + dwTmpSize).ToList();
							if (pItem.IsConvolution)
							{
								Int32[] pArr = pTmp.ToArray();
								isSuccess = ConvolutionSmooth(pItem, pArr);
								pTmp = new List<int>(pArr);
							}
							else if (pItem.IsWavelet)
							{
								isSuccess = WaveletDenoise(pItem, pTmp, 0, pTmp.Count);
							}

							if (isSuccess)
							{
								for (int j = 0; j < pTmp.Count; ++j) pTmpData[nStartIndex + j] = pTmp[j];
								pResult = UnsmoothArray.BuildUnsmoothArray(pMethod.DetectorId, 0, pData);
							}
						}
					}
				}
			}
			return pTmpData;
		}

		/// <summary>
		/// Array of size elements each set to value.
		/// </summary>
		private static T[] CreateArray<T>(Int32 size, T value)
		{
			T[] pRet = new T[size];
			for (Int32 i = 0; i < pRet.Length; ++i) pRet[i] = value;
			return pRet;
		}

		/// <summary>
		/// Quickselect on a copy of the absolute values of pData[pDataStart .. pDataStart+dwSize):
		/// returns the value at zero-based sorted position dwPos, clamped to the last position.
		/// Median-of-three ordering leaves pTemp[l+1] ≤ pivot ≤ pTemp[n], which stop the inner
		/// scans inside the range; the range then narrows to the side holding dwPos.
		/// </summary>
		private static Single SelectSmallest(Single[] pData, Int32 pDataStart, Int32 dwSize, Int32 dwPos, Boolean bAbs = true)
		{
			if (dwPos >= dwSize) dwPos = dwSize - 1;
			Single nLeft = pData[0];
			Single[] pTemp = pData.Select((num, index) => new { Num = num, Index = index }).Where(i => i.Index >= pDataStart && i.Index < (pDataStart + dwSize)).Select(i => i.Num).ToArray();
			if (bAbs)
				for (Int32 i = 0; i < dwSize; ++i) pTemp[i] = Math.Abs(Convert.ToSingle(pTemp[i]));

			Int32 l = 0;
			Int32 n = dwSize - 1;
			while (true)
			{
				if (n > l + 1)
				{
					Int32 nSelect = (l + n) >> 1;
					Swap(ref pTemp[nSelect], ref pTemp[l + 1]);
					if (pTemp[l + 1] > pTemp[n]) Swap(ref pTemp[l + 1], ref pTemp[n]);
					if (pTemp[l] > pTemp[n]) Swap(ref pTemp[l], ref pTemp[n]);
					if (pTemp[l + 1] > pTemp[l]) Swap(ref pTemp[l + 1], ref pTemp[l]);

					Int32 nAbove = l + 1;
					Int32 nBelow = n;
					Single nSplit = pTemp[l];

					do
					{
						do
						{
							++nAbove;
						}
						while (pTemp[nAbove] < nSplit);
						do
						{
							--nBelow;
						}
						while (pTemp[nBelow] > nSplit);
						if (nBelow < nAbove) break;
						Swap(ref pTemp[nAbove], ref pTemp[nBelow]);
					} while (true);

					pTemp[l] = pTemp[nBelow];
					pTemp[nBelow] = nSplit;

					if (nBelow >= dwPos) n = nBelow - 1;
					if (nBelow <= dwPos) l = nAbove;
				}
				else
				{
					if (n == l + 1 && pTemp[n] < pTemp[l]) Swap(ref pTemp[l], ref pTemp[n]);
					nLeft = pTemp[dwPos];
					break;
				}
			}
			return nLeft;
		}
		private static void Swap<T>(ref T a, ref T b)
		{
			T tmp = a;
			a = b;
			b = tmp;
		}
		/// <summary>
		/// Insertion sort in place by CompareTo; equal elements keep their order.
		/// </summary>
		private static void InsertSort(IComparable[] array)
		{
			Int32 j;
			for (Int32 i = 1; i < array.Length; i++)
			{
				IComparable temp = array[i];
				for (j = i - 1; j >= 0 && array[j].CompareTo(temp) > 0; j--)
					array[j + 1] = array[j];
				array[j + 1] = temp;
			}
		}
		/// <summary>
		/// Sorts in place by CompareTo with median-of-three pivots and Lomuto partitioning.
		/// </summary>
		private static void QuickSort(IComparable[] array)
		{
			QuickSort(array, 0, array.Length - 1);
		}
		private static void QuickSort(IComparable[] array, Int32 left, Int32 right)
		{
			if (left < right)
			{
				var pivot = MedianIndex(array, left, right);
				var pivotNewIndex = Partition(array, left, right, pivot);
				QuickSort(array, left, pivotNewIndex - 1);
				QuickSort(array, pivotNewIndex + 1, right);
			}
		}
		/// <summary>
		/// Index of the median of array[X], array[Y] and the midpoint element.
		/// </summary>
		public static Int32 MedianIndex(IComparable[] array, Int32 X, Int32 Y)
		{
			Int32 Z = X + ((Y - X) / 2);
			IComparable a = array[X], b = array[Y], c = array[Z];
			if (a.CompareTo(b) < 0)
			{
				if (b.CompareTo(c) < 0)
					return Y;
				else if (a.CompareTo(c) < 0)
					return Z;
				return X;
			}
			if (a.CompareTo(c) < 0)
				return X;
			else if (b.CompareTo(c) < 0)
				return Z;
			return Y;
		}
		/// <summary>
		/// Moves the pivot to the right end, gathers smaller elements in front, then places the
		/// pivot at storeIndex and returns that final position.
		/// </summary>
		private static Int32 Partition(IComparable[] array, Int32 left, Int32 right, Int32 pivotIndex)
		{
			var pivotValue = array[pivotIndex];
			IComparable temp = array[pivotIndex]; array[pivotIndex] = array[right]; array[right] = temp;
			Int32 storeIndex = left;
			for (Int32 i = left; i < right; i++)
				if (array[i].CompareTo(pivotValue) < 0)
				{
					IComparable tempSwap = array[i]; array[i] = array[storeIndex]; array[storeIndex] = tempSwap;
					storeIndex++;
				}
			IComparable tempSwap2 = array[storeIndex]; array[storeIndex] = array[right]; array[right] = tempSwap2;
			return storeIndex;
		}
	}
}
