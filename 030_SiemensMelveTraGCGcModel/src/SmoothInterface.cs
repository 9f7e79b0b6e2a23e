/*
 * Smooths a chromatogram trace, measures its baseline noise and searches for a recommended
 * smoothing parameter, either in managed code or through a native library. Both implementations
 * receive a Chromatogram, call Unsmooth on it first, and then either write a smoothed trace and an
 * unsmooth array back or, when searching for a parameter, call ReapplySmoothing afterwards. The
 * parameter searches try a range of values on fresh copies of the trace. For each value they
 * record noise and distortion series in a BestInfo, keep the accepted value in Result, and set
 * pItem.Parameter back to the caller's value at the end. The native adapter serializes the trace
 * and the method to byte arrays, calls the library, copies each returned buffer out through its
 * handle and then releases that handle.
 */
namespace Siemens.MelveTra.GC.GcModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// Does all work through CSmoothCalc and keeps no state between calls.
    /// </summary>
    internal class ManagedSmoothingImpl : ISmoothInterface
    {
        /// <summary>
        /// Converts FromTime and ToTime into indices with TimeToIndexDP, where times before the
        /// trace delay map to index 0. For example, with SamplePeriod 0.5 and Delay 1.0, FromTime
        /// 2.0 gives round(1.0 / 0.5) = 2 and ToTime 4.0 gives 6. The noise is then measured over 4
        /// points starting at index 2. The method always returns true and delivers the value
        /// through the out parameter.
        /// </summary>
        public bool CalcNoise(Chromatogram chrom, SmoothItem pSmoothItem, out double noise)
        {
            var trace = chrom.DetTraceInfo.ChromStgChan;
            var from = trace.TimeToIndexDP(Convert.ToSingle(pSmoothItem.FromTime));
            var to = trace.TimeToIndexDP(Convert.ToSingle(pSmoothItem.ToTime));
            // The count is to - from, so the sample at index 'to' itself is not included.
            noise = this.CalcNoise(pSmoothItem, trace.TraceData, from, to - from);
            return true;
        }

        /// <summary>
        /// Calls Unsmooth before smoothing so the smoothing is computed from the trace as Unsmooth
        /// leaves it. The trace data and the unsmooth array are replaced only when smoothing
        /// succeeds.
        /// </summary>
        public bool RunSmoothing(Chromatogram chrom, SmoothArray smoothArray)
        {
            chrom.Unsmooth();
            List<int> smoothedTrace;
            UnsmoothArray unsmoothArray;
            // The private overload returns false with both outputs null when the array is disabled
            // or when CSmoothCalc.Smooth returns null.
            var success = this.RunSmoothing(smoothArray, chrom.DetTraceInfo.ChromStgChan, out smoothedTrace, out unsmoothArray);
            if (success)
            {
                chrom.DetTraceInfo.ChromStgChan.TraceData = smoothedTrace;
                chrom.UnsmoothArray = unsmoothArray;
            }
            return success;
        }

        /// <summary>
        /// Chooses the search by item kind and passes a different noise weight on to MeasureNoise:
        /// 1.0 for wavelet and 0.75 for convolution. The noise-region search keeps whatever weight
        /// the new BestInfo starts with. Every search runs between Unsmooth and ReapplySmoothing,
        /// and the trace returned by Unsmooth is handed back afterwards.
        /// </summary>
        public BestInfo BestSmoothParam(Chromatogram chrom, SmoothItem pItem)
        {
            var trace = chrom.DetTraceInfo.ChromStgChan;
            var pBestInfo = new BestInfo();
            if (pBestInfo == null || pItem == null)
            {
                return pBestInfo;
            }

            var procTrace = chrom.Unsmooth();
            if (pItem.IsWavelet)
            {
                pBestInfo.NoiseWeight = 1.0;
                this.BestSmoothWavelet(trace, pItem, pBestInfo);
            }
            else if (pItem.IsConvolution)
            {
                pBestInfo.NoiseWeight = 0.75;
                this.BestSmoothConvolution(trace, pItem, pBestInfo);
            }
            else if (pItem.IsNoiseCalc)
            {
                this.BestNoiseCalc(trace, pItem, pBestInfo);
            }
            else
            {
                // An item that is none of the three kinds throws here, before ReapplySmoothing
                // runs, so the chromatogram stays as Unsmooth left it.
                throw new Exception();
            }
            chrom.ReapplySmoothing(procTrace);
            return pBestInfo;
        }

        public ChromProcessingError GetLastError()
        {
            return ChromProcessingError.NoError;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Smoothing is only attempted when the array is enabled, and success is judged only by
        /// whether a trace came back.
        /// </summary>
        private bool RunSmoothing(SmoothArray pSmoothArray, ChromStgChan stgChan, out List<int> smoothedTrace, out UnsmoothArray unsmoothArray)
        {
            smoothedTrace = null;
            unsmoothArray = null;
            if (pSmoothArray.Enabled)
            {
                smoothedTrace = CSmoothCalc.Smooth(stgChan, pSmoothArray, out unsmoothArray);
            }
            return smoothedTrace != null;
        }

        /// <summary>
        /// Finds a noise region and its RMS, then uses a derivative thresholded at that noise to
        /// mark peak samples. It then smooths a fresh copy of the trace at each odd width in the
        /// function's range. For each width it measures the noise in the noise region and the RMS
        /// change on the peak samples. A width is accepted when it lowers the noise enough without
        /// shrinking or shifting the signal range by more than 2%.
        /// </summary>
        private void BestSmoothConvolution(ChromStgChan pTrace, SmoothItem pItem, BestInfo pBestInfo)
        {
            var log = OBJECT.CS3Trace(this);

            if (pTrace == null || pItem == null || pBestInfo == null || !pItem.IsConvolution)
            {
                log.Error(msg => "Invalid input.");
                return;
            }

            var traceData = pTrace.TraceData;
            var size = traceData.Count;
            if (traceData == null || size == 0)
            {
                return;
            }

            int noiseStart = 0;
            int noiseWidth = 0;
            int tStart;
            int numWidth;
            // The return value serves as the start index of the noise region and is negative when
            // no region is found. The fourth argument comes back as the region's length, as its
            // later use as a count shows.
            var noiseFound = CSmoothCalc.MeasureNoise(traceData, 0, size, ref noiseStart, ref noiseWidth, pBestInfo.NoiseWeight, out tStart, out numWidth);

            var smoothData = new int[size];
            var derivativeArray = new int[size];

            int minParam = 0;
            int maxParam = 0;
            int maxOscillate = 0;
            // Widths step by 2 from an odd start, so they stay odd: Boxcar tries 3..51 (25 widths)
            // and the other two functions try 5..101 (49 widths). Any other function type leaves
            // all three values at 0, so the sweep below runs once with parameter 0.
            switch (pItem.SmoothFunction)
            {
                case Common.SmoothFunctionType.Boxcar:
                    minParam = 3;
                    maxParam = 51;
                    maxOscillate = 3;
                    break;
                case Common.SmoothFunctionType.Gaussian:
                    minParam = 5;
                    maxParam = 101;
                    maxOscillate = 3;
                    break;
                case Common.SmoothFunctionType.SavitzkyGolay:
                    minParam = 5;
                    maxParam = 101;
                    maxOscillate = 4;
                    break;
            }

            // bestNoise also serves as the derivative threshold further down. If no noise region
            // is found it stays at 1E+100, every derivative sample is zeroed, peaksCount stays 0,
            // and distortion is then taken over the whole trace.
            double bestNoise = 1E+100;
            double bestNoiseBase = -1;
            double currDistort = 0;
            double maxDistort = 0;
            int oscillate = 0;
            double maxBaseLevel = 1E+100;
            var bestParam = pItem.Parameter;

            int cnt = 0;
            // Index 0 of the distortion series is the origin point; the sweep fills indices 1 and
            // up.
            pBestInfo.SetData(DataSeriesId.eDistort, cnt, 0, 0);

            double currNoise = -1;
            if (noiseFound >= 0)
            {
                // CalcCoreRMS can move the region start back and widen its length through the ref
                // arguments, using noiseWidth as its step. RMSNoiseFit then measures the noise
                // over the adjusted region.
                bestNoise = this.CalcCoreRMS(traceData, size, ref noiseFound, ref noiseStart, noiseWidth, tStart, numWidth);
                bestNoise = CSmoothCalc.RMSNoiseFit(traceData, noiseFound, noiseStart);
                pBestInfo.SetData(DataSeriesId.eNoise, cnt, 0, bestNoise);
                // Keeps the unsmoothed noise. If no width is accepted and this exceeds 1, minParam
                // is recommended at the end.
                maxBaseLevel = bestNoise;
            }

            // Derivative samples with magnitude at or below the noise are zeroed and the rest are
            // counted as peak samples. The distortion sum only visits non-zero positions unless
            // none exist.
            derivativeArray = traceData.ToArray();
            CSmoothCalc.Derivative(derivativeArray, 2);
            var peaksCount = 0;
            for (int id = 0; id < size; id++)
            {
                if (Math.Abs(derivativeArray[id]) <= bestNoise)
                {
                    derivativeArray[id] = 0;
                }
                else
                {
                    peaksCount++;
                }
            }

            // The reference minimum and maximum come from a 3-point boxcar copy, so a
            // single-sample spike moves them less than in the raw data.
            smoothData = traceData.ToArray();
            var item = SmoothItem.BuildSmoothItem(Common.SmoothFunctionType.Boxcar, 3);
            CSmoothCalc.ConvolutionSmooth(item, smoothData);
            var origMin = smoothData[0];
            var origMax = smoothData[0];
            for (long i = 1; i < size; i++)
            {
                if (smoothData[i] < origMin)
                {
                    origMin = smoothData[i];
                }
                else if (smoothData[i] > origMax)
                {
                    origMax = smoothData[i];
                }
            }
            // The original span is the denominator for the range ratio and for both shift ratios
            // checked for each width.
            double origMagni = origMax - origMin;

            int calcStepsCount = 0;
            int totalSteps = 0;
            for (var localParam = minParam; localParam <= maxParam; localParam += 2)
            {
                totalSteps += Convert.ToInt32(Math.Floor(Math.Sqrt(localParam) + 0.5));
            }

            for (var localParam = minParam; localParam <= maxParam; localParam += 2)
            {
                calcStepsCount += Convert.ToInt32(Math.Floor(Math.Sqrt(localParam) + 0.5));
                cnt++;

                // Every width starts again from the raw trace, so results of earlier widths do not
                // build up.
                smoothData = traceData.ToArray();  // start from the beginning
                pItem.Parameter = localParam;
                // A failed convolution stops the sweep; any width already accepted stays in
                // Result.
                bool res = CSmoothCalc.ConvolutionSmooth(pItem, smoothData);
                if (res != true)
                {
                    break;
                }

                currNoise = -1;
                if (noiseFound >= 0)
                {
                    // The noise is measured over the same region as the baseline value, so the two
                    // are comparable.
                    currNoise = CSmoothCalc.RMSNoiseFit(smoothData.ToList<int>(), noiseFound, noiseStart);
                    pBestInfo.SetData(DataSeriesId.eNoise, cnt, localParam, currNoise);     
                }

                // bestNoiseBase keeps the highest smoothed noise seen and becomes the height of
                // the result marker.
                if (currNoise > bestNoiseBase)
                {
                    bestNoiseBase = currNoise;
                }

                double distort = 0;
                currDistort = 0;
                // Example: if only two peak samples differ from the raw data, by 3 and 4, the
                // result is sqrt(9 + 16) / 2 = 2.5.
                for (var i = 0; i < size; i++)
                {
                    if (derivativeArray[i] != 0 || peaksCount <= 0) // Calculate only on peaks or if trace is really flat
                    {
                        distort = Math.Abs(smoothData[i] - traceData[i]);
                        currDistort += distort * distort;
                    }
                }

                if (peaksCount > 0)
                {
                    currDistort = Math.Sqrt(currDistort) / peaksCount;   // calc the average RMS for peaks only
                }
                else
                {
                    currDistort = Math.Sqrt(currDistort) / size;   // calc the average RMS for the whole trace
                }
                pBestInfo.SetData(DataSeriesId.eDistort, cnt, localParam, currDistort); 

                var currMin = smoothData[0];
                var currMax = smoothData[0];
                for (int i = 1; i < size; i++)
                {
                    if (smoothData[i] < currMin)
                    {
                        currMin = smoothData[i];
                    }
                    else if (smoothData[i] > currMax)
                    {
                        currMax = smoothData[i];
                    }
                }
                double currMagni = currMax - currMin;
                // Example: with origMin 100 and origMax 1100 (span 1000), a smoothed min of 110
                // and max of 1080 give shifts of 0.01 and 0.02, which pass. The span ratio is 970
                // / 1000 = 0.97, below 0.98, so this width is rejected.
                double currMinShift = Math.Abs(origMin - currMin) / origMagni;
                double currMaxShift = Math.Abs(origMax - currMax) / origMagni;

                // The first maxOscillate widths whose distortion exceeds 1 are counted, and their
                // distortions are summed into maxDistort. Once that count is reached, a width is
                // accepted only if its distortion is at most that sum.
                if (oscillate < maxOscillate && currDistort > 1.0)
                {
                    oscillate++;
                    maxDistort += currDistort;
                }

                log.Info(Param => localParam, 
                    Distort => currDistort, 
                    Noise => currNoise);

                // The noise must fall more than 5% below the best accepted value. With bestNoise
                // 10, a noise of 9.6 (ratio 0.96) is rejected and 9.4 is accepted and becomes the
                // new best, so each later width must improve on it again.
                if (currNoise >= 0 && currNoise < bestNoise)
                {
                    if (currMagni / origMagni >= 0.98 && (currMinShift <= 0.02 && currMaxShift <= 0.02))
                    {
                        if (oscillate != maxOscillate || (oscillate == maxOscillate && (currDistort <= maxDistort)))
                        {
                            if (currNoise / bestNoise < 0.95)
                            {
                                bestNoise = currNoise;
                                pBestInfo.Result = localParam;
                                log.InfoHigh(msg => "Recommendation: ", Param => localParam, Distort => currDistort, Noise => currNoise);
                            }
                        }
                    }
                }

            }

            // Fallback: when no width was accepted but a noise region exists and the baseline
            // noise exceeds 1, the smallest width is recommended.
            if (pBestInfo.Result < 0 && noiseFound >= 0)
            {
                if (maxBaseLevel > 1)
                {
                    pBestInfo.Result = minParam;  // Data in the Baseline => don't smooth
                }
            }

            // The two result points share the recommended parameter as x, with y values 0 and
            // bestNoiseBase, forming a vertical marker.
            if (pBestInfo.Result >= 0)
            {
                pBestInfo.SetData(DataSeriesId.eResult, 0, pBestInfo.Result, 0);
                pBestInfo.SetData(DataSeriesId.eResult, 1, pBestInfo.Result, bestNoiseBase);
            }

            // The sweep overwrote pItem.Parameter, so the caller's value is restored here.
            pItem.Parameter = bestParam;
        }

        /// <summary>
        /// Works on the requested time window only. It repeatedly locates noise regions, then
        /// limits very large peaks. It then denoises fresh copies with each parameter from 10 to 99
        /// and scores each one by average region noise, spike count in the regions and the
        /// strongest same-sign run of the removed signal.
        /// </summary>
        private void BestSmoothWavelet(ChromStgChan pTrace, SmoothItem pItem, BestInfo pBestInfo)
        {
            if (pTrace == null || pItem == null || pBestInfo == null || !pItem.IsWavelet)
            {
                return;
            }

            var traceData = pTrace.TraceData;
            var size = traceData.Count;
            if (traceData == null || size == 0)
            {
                return;
            }

            // The whole trace is used when EntireTime is set or the window is empty or reversed,
            // and the end is clamped to the last sample. Example: size 1000 with indices 200..1500
            // gives end 999 and size 800.
            int timeStart = pTrace.TimeToIndexDP(Convert.ToSingle(pItem.FromTime));
            int timeEnd = pTrace.TimeToIndexDP(Convert.ToSingle(pItem.ToTime));
            if (pItem.EntireTime || timeStart >= timeEnd)
            {
                timeStart = 0;
                timeEnd = size - 1;
            }

            if (timeEnd >= size)
            {
                timeEnd = size - 1;
            }
            size = timeEnd - timeStart + 1;

            var processData = new List<int>();
            for (int i = timeStart; i < (timeStart + size); i++)
            {
                processData.Add(traceData[i]);
            }
            // processData holds only the window, so from here on every index is relative to 0.
            timeStart = 0;

            var noiseStart = new List<int>();
            var noiseNumWidth = new List<int>();
            var oldNoise = -1;
            int countCloseNoise = -1;
            int minSpikesCnt = int.MaxValue;
            double minNoise = 1E+100;
            int testRatio = 0;
            // Each pass measures noise on workingData and stops if that region's RMS exceeds twice
            // the first pass's RMS. The stretch reported by numStart and numWidth is overwritten
            // with the midpoint of its two end values before the next pass.
            var workingData = new List<int>(processData); // clone the input ArrayList
            do
            {
                int noiseWidth = 0;
                int noiseFound = 0;
                int numStart = 0;
                int numWidth = 0;
                var cnt = CSmoothCalc.MeasureNoise(workingData, timeStart, size, ref noiseWidth, ref noiseFound, pBestInfo.NoiseWeight, out numStart, out numWidth);
                if (cnt < 0 || numStart < 0 || numWidth < 0)
                {
                    break;
                }

                double tempNoise = CSmoothCalc.RMSNoiseFit(workingData, timeStart + cnt, noiseWidth);
                if (countCloseNoise < 0)
                {
                    minNoise = tempNoise;
                }

                if (tempNoise > 2 * (minNoise))
                {
                    break;
                }

                if (numWidth > 0)
                {
                    // Example: if the end values are 120 and 80, every sample in the stretch
                    // becomes 100.
                    int midNum = (workingData[timeStart + numStart] + workingData[timeStart + numStart + numWidth - 1]) / 2;
                    for (int i = timeStart + numStart; i < timeStart + numStart + numWidth; i++)
                    {
                        workingData[i] = midNum;
                    }
                }

                // The stored region is shifted forward by the fifth MeasureNoise output and
                // shortened by the same amount. A region shorter than 3 ends the search, and 10
                // stored regions is the hard cap.
                numStart = numStart + noiseFound;
                numWidth = numWidth - noiseFound;
                if (numWidth < 3)
                {
                    break;
                }

                noiseStart.Add(numStart);
                noiseNumWidth.Add(numWidth);
                if (noiseStart.Count >= 10)  // hard limit for the next operations
                {
                    break;
                }

                if (countCloseNoise < 0)
                {
                    countCloseNoise = cnt;
                    oldNoise = 0;
                }

                // oldNoise stays -1 until a region is stored, which turns the later spike checks
                // off. Otherwise it sums spike counts in the untouched window data and becomes the
                // spike baseline minSpikesCnt.
                oldNoise += CSmoothCalc.CountSpikes(processData, numStart, numWidth);
                // The loop condition is only reached after a region of width at least 3 has been
                // added, so testRatio is positive there. The loop repeats while fewer than 2
                // regions exist or while the integer size / testRatio is at least 12. Example: a
                // window of 1200 with total width 100 continues, and total width 101 stops.
                testRatio += numWidth;
            }
            while ((((size / testRatio) >= Convert.ToInt32((6.0 / 0.50))) || (noiseStart.Count < 2)));

            if (oldNoise >= 0)
            {
                minSpikesCnt = oldNoise;
            }
            workingData.Clear();  // free the workingData

            // check if we have really huge peaks
            var processedNoBigPeak = new List<int>(processData); // clone the input ArrayList
            // Samples whose magnitude exceeds 2^25 count as huge. secondMax keeps the largest
            // neighbour of any huge sample that is itself below the limit. If it is at most 1E+7,
            // every huge sample is set to 10,000,000 with its sign kept. Example: a sample of
            // -50,000,000 next to 5,000,000 becomes -10,000,000.
            int MinimumPickableHight = 33554432;  // 2^25
            int maxInBaseline = 0;
            int secondMax = 0;
            for (int i = 0; i < size; i++)
            {
                int value = Math.Abs(processedNoBigPeak[i]);
                if (value > MinimumPickableHight)
                {
                    if (value > maxInBaseline)
                    {
                        maxInBaseline = value;
                    }
                    if (i > 0)
                    {
                        value = Math.Abs(processedNoBigPeak[i - 1]);
                        if (value < MinimumPickableHight)
                        {
                            if (value > secondMax)
                            {
                                secondMax = value;
                            }
                        }
                    }
                    if (i + 1 < size)
                    {
                        value = Math.Abs(processedNoBigPeak[i + 1]);
                        if (value < MinimumPickableHight)
                        {
                            if (value > secondMax)
                            {
                                secondMax = value;
                            }
                        }
                    }
                }
            }

            if (maxInBaseline > 0 && secondMax > 0 && secondMax <= 1E+7)
            {
                for (int i = 0; i < size; i++)
                {
                    var value = Math.Abs(processedNoBigPeak[i]);
                    if (value > MinimumPickableHight)
                    {
                        value = 10000000;
                        if (processedNoBigPeak[i] < 0)
                        {
                            value *= -1;
                        }

                        processedNoBigPeak[i] = value;
                    }
                }

                processData = processedNoBigPeak;
            }

            int minParam = 10;
            int maxParam = 99;
            int stepParam = 1;
            var bestNoise = 1E+100;
            double maxBaseLevel = -1;
            int selectedBySpikes = 0;
            int testedBySpikes = 0;
            var currentParam = pItem.Parameter;

            int cnt2 = 0;
            pBestInfo.SetData(DataSeriesId.eDistort, cnt2, 0, 0);

            // The baseline noise is the mean RMS over all stored regions of the possibly capped
            // data. Region starts are used without an offset because timeStart is 0.
            if (countCloseNoise >= 0 && noiseStart.Count > 0)
            {
                bestNoise = 0;
                for (int i = 0; i < noiseStart.Count; i++)
                {
                    bestNoise += CSmoothCalc.RMSNoiseFit(processData, noiseStart[i], noiseNumWidth[i]);
                }
                bestNoise /= noiseStart.Count;             

                pBestInfo.SetData(DataSeriesId.eNoise, cnt2, 0, bestNoise);
            }
            else
            {
                pBestInfo.SetData(DataSeriesId.eNoise, cnt2, 0, 0);
            }

            for (int localParam = minParam; localParam <= maxParam; localParam += stepParam)
            {
                cnt2++;
                // Each parameter starts from a fresh copy, and a failed denoise ends the sweep.
                workingData = new List<int>(processData); // clone the input ArrayList
                pItem.Parameter = localParam;
                if (CSmoothCalc.WaveletDenoise(pItem, workingData, timeStart, size) != true)
                {
                    break;
                }

                double currNoise = -1;
                // Without any stored region currNoise stays -1, which blocks acceptance for this
                // parameter.
                if (countCloseNoise >= 0)
                {
                    currNoise = 0;
                    for (int i = 0; i < noiseStart.Count; i++)
                    {
                        currNoise += CSmoothCalc.RMSNoiseFit(workingData, timeStart + noiseStart[i], noiseNumWidth[i]);
                    }
                    currNoise /= noiseStart.Count;

                    pBestInfo.SetData(DataSeriesId.eNoise, cnt2, localParam, currNoise);      
                }
                else
                {
                    pBestInfo.SetData(DataSeriesId.eNoise, cnt2, localParam, 0);
                }

                if (currNoise > maxBaseLevel)
                {
                    maxBaseLevel = currNoise;
                }

                if (oldNoise >= 0)   // calc spikes only if close to noise region
                {
                    oldNoise = 0;
                    for (int i = 0; i < noiseStart.Count; i++)
                    {
                        oldNoise += CSmoothCalc.CountSpikes(workingData, timeStart + noiseStart[i], noiseNumWidth[i]);
                    }
                }

                double distort = 0;
                double currDistort = 0;
                for (int i = 0; i < size; i++)
                {
                    int ind = timeStart + i;
                    // workingData becomes the residual, original minus denoised, which the run
                    // scan below reads. The distortion is its root sum of squares divided by size.
                    workingData[ind] = processData[ind] - workingData[ind];
                    distort = Math.Abs(workingData[ind]);
                    currDistort += distort * distort;
                }
                currDistort = Math.Sqrt(currDistort) / size;   // calc the average RMS for Noise & Distort

                pBestInfo.SetData(DataSeriesId.eDistort, cnt2, localParam, currDistort); 

                // Consecutive residuals of the same sign are summed. A sign change, a zero or the
                // last sample closes the run, and its absolute sum may raise ampli, capped at
                // Int32.MaxValue. Example: residuals 2, 3, -1, -4, 0 give runs 5 and -5, so ampli
                // is 5.
                int ampli = 0;
                const double neutralDiff = 0;
                double sumDiffs = neutralDiff;
                for (int i = 0; i < size; i++)
                {
                    if ((sumDiffs > neutralDiff && workingData[i] > 0) || (sumDiffs < neutralDiff && workingData[i] < 0) || (sumDiffs == neutralDiff && workingData[i] != 0))
                    {
                        sumDiffs += workingData[i];
                        if (i + 1 < size)
                        {
                            continue;
                        }
                    }

                    sumDiffs = Math.Abs(sumDiffs);
                    if (sumDiffs > ampli)
                    {
                        if (sumDiffs > Int32.MaxValue)
                        {
                            sumDiffs = Int32.MaxValue;
                        }
                        ampli = Convert.ToInt32(Math.Floor(sumDiffs + 0.5)); // get the most powerful part of the data
                    }
                    sumDiffs = workingData[i];
                }

                // The first 10 parameters with ampli above 3 add it into selectedBySpikes, which
                // saturates at Int32.MaxValue.
                if (testedBySpikes < 10 && ampli > 3)
                {
                    testedBySpikes++;
                    if ((double)selectedBySpikes + (double)ampli > Int32.MaxValue)
                    {
                        selectedBySpikes = Int32.MaxValue;
                    }
                    else
                    {
                        selectedBySpikes += ampli;
                    }
                }

                // When spike checks are on, the noise need not drop, but the spike count must be 0
                // or below minSpikesCnt. When best noise exceeds 1, the noise may not be more than
                // twice the best. Setting minSpikesCnt to 0, by an outlier run over 20 times the
                // sample sum or by accepting a spike-free parameter, blocks all later acceptances.
                if (currNoise >= 0 && (oldNoise >= 0 || currNoise < bestNoise))
                {
                    if ((oldNoise <= 0 || oldNoise < minSpikesCnt) && minSpikesCnt != 0)
                    {
                        if (!(bestNoise > 1 && currNoise > 2 * (bestNoise)))
                        {
                            if (testedBySpikes == 10 && ampli > 20.0 * selectedBySpikes)
                            {
                                minSpikesCnt = 0;
                            }
                            else
                            {
                                pBestInfo.Result = localParam;
                                bestNoise = currNoise;
                                minSpikesCnt = oldNoise;
                            }
                        }
                    }
                }

            }

            // The marker height is maxBaseLevel, the highest averaged region noise over the sweep.
            if (pBestInfo.Result >= 0)
            {
                pBestInfo.SetData(DataSeriesId.eResult, 0, pBestInfo.Result, 0);
                pBestInfo.SetData(DataSeriesId.eResult, 1, pBestInfo.Result, maxBaseLevel);
            }

            pItem.Parameter = currentParam;
        }

        /// <summary>
        /// Returns RMS or peak-to-peak noise depending on the function type, and 0 for any other
        /// type.
        /// </summary>
        private double CalcNoise(SmoothItem pItem, List<int> pData, int nNoiseStart, int dwCount)
        {
            if (pItem.SmoothFunction == Common.SmoothFunctionType.RmsNoise)
            {
                return CSmoothCalc.RMSNoise(pData, nNoiseStart, dwCount);
            }
            else if (pItem.SmoothFunction == Common.SmoothFunctionType.PeakPeakNoise)
            {
                return CSmoothCalc.PtPNoise(pData, nNoiseStart, dwCount);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Grows the noise region by dwStep to the left, which moves nNoiseStart, and to the right,
        /// which only lengthens it. Before each step it tests a window of dwWidth at the new edge.
        /// A direction stops when that window's RMS exceeds twice the initial RMS or when its bound
        /// is reached, and total length stops below 3 × dwWidth. Example: width 100 with step 10
        /// can grow to 300. The new start and length are returned by ref.
        /// </summary>
        private double CalcCoreRMS(List<int> pData, int dwSize, ref int nNoiseStart,
                                  ref int dwWidth, int dwStep,
                                  int dwMaxStart, int dwMaxWidth)
        {
            if (pData == null || nNoiseStart < 0)
            {
                return 0;
            }

            int nStart = nNoiseStart - dwStep;
            int nStop = nNoiseStart + dwStep;
            int dwMinStart = dwMaxStart + dwStep - 1;
            int dwMaxStop = (dwMaxStart + dwMaxWidth - dwWidth - dwStep + 1);

            var minNoise = CSmoothCalc.RMSNoise(pData, nNoiseStart, dwWidth);
            // When the bounds leave no room, the initial RMS is returned and both ref values stay
            // unchanged.
            if (dwMinStart > dwMaxStop)
            {
                return minNoise;
            }

            int dwCore = dwWidth;
            while ((nStart > dwMinStart || nStop < dwMaxStop) && dwCore < 3 * dwWidth)
            {
                if (nStart > dwMinStart)
                {
                    double dwCoreNoise = CSmoothCalc.RMSNoise(pData, nStart, dwWidth);
                    if (dwCoreNoise > 2 * minNoise)  // too high local noise
                    {
                        nStart = dwMinStart;  // we don't need to continue this direction
                    }
                    else
                    {
                        nNoiseStart -= dwStep;  // continue this direction, move nNoiseStart
                        nStart -= dwStep;
                        dwCore += dwStep;
                    }
                }

                if (nStop < dwMaxStop && dwCore < 3 * dwWidth)
                {
                    double dwCoreNoise = CSmoothCalc.RMSNoise(pData, nStop, dwWidth);
                    if (dwCoreNoise > 2 * minNoise)  // too high local noise
                    {
                        nStop = dwMaxStop;  // we don't need to continue this direction
                    }
                    else
                    {
                        nStop += dwStep;
                        dwCore += dwStep;
                    }
                }
            }

            dwWidth = dwCore;
            return CSmoothCalc.RMSNoise(pData, nNoiseStart, dwWidth);
        }

        /// <summary>
        /// Resets the BestInfo, then records the found noise region's start index as Result and its
        /// time bounds in pItem and in NoiseStart and NoiseEnd. It then scans the trace in fixed
        /// windows to build a noise series and derives a threshold from the two.
        /// </summary>
        private void BestNoiseCalc(ChromStgChan pTrace, SmoothItem pItem, BestInfo pBestInfo)
        {
            if (pBestInfo == null)
            {
                pBestInfo = new BestInfo();
            }

            pBestInfo.Reset();

            if (pTrace == null || pItem == null)
            {
                return;
            }

            if (!pItem.IsNoiseCalc)
            {
                return;
            }

            var traceData = pTrace.TraceData;
            var size = traceData.Count;
            if (traceData == null || size == 0)
            {
                return;
            }

            int noiseStart = 0;
            int noiseWidth = 0;
            int tStart;
            int numWidth;
            var noiseFound = CSmoothCalc.MeasureNoise(traceData, 0, size, ref noiseStart, ref noiseWidth, pBestInfo.NoiseWeight, out tStart, out numWidth);
            // A missing region, or one extending past the end of the trace, leaves the BestInfo in
            // its reset state.
            if (noiseFound < 0 || noiseFound + noiseStart > size)
            {
                return;
            }

            pBestInfo.Result = noiseFound;

            var time = Convert.ToDouble(pTrace.IndexToTime(noiseFound));
            pItem.FromTime = time;
            var noise = this.CalcNoise(pItem, traceData, noiseFound, noiseStart);

            // Distortion point 0 holds the found region's start time and noise; point 1 later
            // receives the threshold.
            pBestInfo.SetData(DataSeriesId.eDistort, 0, time, noise);

            double noiseMax = noise;
            var toTime = Convert.ToDouble(pTrace.IndexToTime(noiseFound + noiseStart));
            pItem.ToTime = toTime;

            double breakSize = (size - noiseStart) / 20.0;
            double beakAt = breakSize;

            pBestInfo.SetData(DataSeriesId.eNoise, 0, Convert.ToDouble(pTrace.IndexToTime(0)), 0);
            noise = 0;

            double maxBaseLevel = 0;
            double currNoise = 1E+100;

            var tInd = 0;
            var step = 1;
            // Windows of length noiseStart start at 0 and advance by noiseWidth while they fit.
            // Series point 0 is (time 0, 0), then one point per window, then a closing point at
            // the time of index size.
            while ((tInd + noiseStart) <= size)
            {
                if (tInd >= beakAt)
                {
                    beakAt += breakSize;
                }

                noise = this.CalcNoise(pItem, traceData, tInd, noiseStart);
                if (noise > maxBaseLevel) // find max in Baseline
                {
                    maxBaseLevel = noise;
                }
                if (noise < currNoise)
                {
                    currNoise = noise;
                }

                pBestInfo.SetData(DataSeriesId.eNoise, step++, Convert.ToDouble(pTrace.IndexToTime(tInd)), noise);

                tInd += noiseWidth;
            }

            pBestInfo.SetData(DataSeriesId.eNoise, step, Convert.ToDouble(pTrace.IndexToTime(size)), noise);

            // noiseMax becomes the larger of the found region's noise and the lowest window noise.
            if (currNoise > noiseMax)
            {
                noiseMax = currNoise; // This noise is our "0" stabilization point.
            }

            // The clip level is 5 × noiseMax, or 1 if that is 0. If the highest window noise
            // exceeds it, higher series points are clipped; otherwise the level becomes that
            // highest noise. Example: noiseMax 2 with a window maximum of 30 gives 10 and a
            // threshold of 2 + 10/3 ≈ 5.33, while a maximum of 6 gives a threshold of 4.
            var overAMP = noiseMax * 5;
            if (overAMP == 0)
            {
                overAMP = 1;
            }

            if (overAMP < maxBaseLevel) // We are hiting above our desired amplitude.
            {
                var baseLine = pBestInfo.GetSeries(DataSeriesId.eNoise);
                var cnt = baseLine.Count;
                for (int i = 0; i < cnt; i++)
                {
                    var elem = baseLine.GetPoint(i);

                    if (elem.Y > overAMP)
                    {
                        pBestInfo.SetData(DataSeriesId.eNoise, i, elem.X, overAMP);
                    }
                }
            }
            else
            {
                overAMP = maxBaseLevel;
            }

            noiseMax += overAMP / 3; // This noise is our "0" stabilization point + 1/3 ampl of "over excess" .

            pBestInfo.SetData(DataSeriesId.eDistort, 1, time, noiseMax);

            pBestInfo.NoiseStart = pItem.FromTime;
            pBestInfo.NoiseEnd = pItem.ToTime;
        }
    }
    
    // adapter to native DLL
    public class NativeSmoothingImpl : ISmoothInterface
    {
        /// <summary>
        /// Holds the native error code read right after a failed call.
        /// </summary>
        private int _lastError;

        /// <summary>
        /// The native calls pass byte buffers with explicit lengths and return results as integer
        /// handles. GetByteArray yields the memory behind a handle and UnmanagedDelete releases it.
        /// </summary>
        [DllImport(@"EZChromEngine\Smooth.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void UnmanagedDelete(int handle);

        [DllImport(@"EZChromEngine\Smooth.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetByteArray(int handle);

        [DllImport(@"EZChromEngine\Smooth.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool RunSmoothing(byte[] TraceData, int TraceSize, byte[] MethodData, int MethodSize,
            out int TraceDataOutHandle, out int TraceDataOutSize,
            out int UnsmoothHandle, out int UnsmoothSize);

        [DllImport(@"EZChromEngine\Smooth.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool BestSmoothParam(byte[] TraceData, int TraceSize, byte[] MethodData, int MethodSize,
            out int ResultDataHandle, out int ResultSize);

        [DllImport(@"EZChromEngine\Smooth.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetLastErrorImpl();

        /// <summary>
        /// Calls Unsmooth and keeps the raw trace before serializing, so the unsmooth array can be
        /// built from it after success. The native unsmooth handle is released without being read.
        /// The smoothed output is copied into a managed array before its handle is deleted, then
        /// parsed into a new DetTraceInfo that replaces the old one.
        /// </summary>
        public bool RunSmoothing(Chromatogram chrom, SmoothArray smoothArray)
        {
            chrom.Unsmooth();
            var a = chrom.GetRawTrace();
            var pIn = chrom.DetTraceInfo.ToByteArray();
            var pMethod = smoothArray.ToByteArray(4.2f);
            int pOut, pOutSize, pUnsmoothHandle, pUnsmoothSize;
            var bRes = RunSmoothing(pIn, pIn.Length, pMethod, pMethod.Length, out pOut, out pOutSize, out pUnsmoothHandle, out pUnsmoothSize);
            if (!bRes)
            {
                _lastError = GetLastErrorImpl();
            }

            if (bRes)
            {
                UnmanagedDelete(pUnsmoothHandle);
                chrom.UnsmoothArray = UnsmoothArray.BuildUnsmoothArray(chrom.DetectorId, 0, a);
            }

            Byte[] result = new Byte[0];
            if (bRes)
            {
                IntPtr unmanagedData = GetByteArray(pOut);
                result = new Byte[pOutSize];
                System.Runtime.InteropServices.Marshal.Copy(unmanagedData, result, 0, pOutSize);
                UnmanagedDelete(pOut);

                chrom.DetTraceInfo = DetTraceInfo.GetDetTraceInfo(result);
            }

            return bRes;
        }

        /// <summary>
        /// The unsmoothed trace is serialized and smoothing is reapplied at once, so the
        /// chromatogram is left unchanged. The item is wrapped in a one-item smooth array, which
        /// must be a Collection&lt;SmoothItem&gt; for the cast to succeed. After a failed call,
        /// BuildBestInfo receives an empty array.
        /// </summary>
        public BestInfo BestSmoothParam(Chromatogram chrom, SmoothItem pItem)
        {
            var origData = chrom.Unsmooth();
            var pIn = chrom.DetTraceInfo.ToByteArray();
            chrom.ReapplySmoothing(origData);

            var smoothArray = SmoothArray.BuildSmoothArray(chrom.DetectorId);
            ((Collection<SmoothItem>)smoothArray.SmoothItemList).Add(pItem);

            var pMethod = smoothArray.ToByteArray(4.2f);
            int lOut, lOutSize;
            var bRes = BestSmoothParam(pIn, pIn.Length, pMethod, pMethod.Length, out lOut, out lOutSize);
            if (!bRes)
            {
                _lastError = GetLastErrorImpl();
            }

            Byte[] result = new Byte[0];
            if (bRes)
            {
                IntPtr unmanagedData = GetByteArray(lOut);
                result = new Byte[lOutSize];
                System.Runtime.InteropServices.Marshal.Copy(unmanagedData, result, 0, lOutSize);
                UnmanagedDelete(lOut);
            }

            return BestInfo.BuildBestInfo(result);
        }

        /// <summary>
        /// Returns NoError; _lastError is not consulted here.
        /// </summary>
        public ChromProcessingError GetLastError()
        {
            return ChromProcessingError.NoError;
        }

        public void Dispose()
        {
        }
    }
}
