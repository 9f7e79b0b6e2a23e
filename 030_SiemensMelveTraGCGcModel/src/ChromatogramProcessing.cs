/*
 * Declares the result codes, data series identifiers and smoothing contract used when smoothing a
 * chromatogram and choosing best smoothing parameters.
 */
using System;

namespace Siemens.MelveTra.GC.GcModel
{
	public enum ChromProcessingError
	{
		NoError=0,
		Error=1,
	}

	public enum DataSeriesId
	{
		eNoise=0,
		eDistort=1,
		eBest=1,
		eResult=2,
	}

	public interface ISmoothInterface : IDisposable
	{
		bool RunSmoothing(Chromatogram chrom, SmoothArray smoothArray);
		BestInfo BestSmoothParam(Chromatogram chrom, SmoothItem pItem);
		ChromProcessingError GetLastError();
	}
}
