using System;

using Siemens.MelveTra.GC.Common;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;


namespace Siemens.MelveTra.GC.GcModel {
    static class GcModelExtension {
        /// <summary>
        /// Returns the DetectorId of the nearest SmoothArray ancestor. The result is null only when
        /// the item itself is null; an item with no such ancestor throws.
        /// </summary>
        internal static int? GetDetectorId( this SmoothItem pItem ) {
            IChild child = pItem;
            if( child != null ) {
                SmoothArray pParent = child.GetAncestor(typeof(SmoothArray)) as SmoothArray;
                return pParent.DetectorId;
            }
            return null;
        }

        internal static string GetDetectorName(this SmoothItem pItem) {
            int? id = pItem.GetDetectorId();
            if (id != null) return string.Format("Detector{0}", id);
            else return "Unkown";
        }

        /// <summary>
        /// Run integral, run derivative, baseline and any other value fall through to the enum's
        /// own name.
        /// </summary>
        internal static string GetFunctionName( this SmoothItem pItem ) {
            switch( pItem.SmoothFunction ) {
            case SmoothFunctionType.NONE: return "None";
            case SmoothFunctionType.BOXCAR: return "Boxcar";
            case SmoothFunctionType.GAUSSIAN: return "Gaussian";
            case SmoothFunctionType.SAVITZKY_GOLAY_5PT: return "Savitzky-Golay";
            case SmoothFunctionType.PEAK_TO_PEAK_NOISE: return "Peak-to-peak noise";
            case SmoothFunctionType.RMS_NOISE: return "RMS noise";
            case SmoothFunctionType.WAVELET_HAAR: return "Wavelet (Haar)";
            case SmoothFunctionType.RUN_INTEGRAL: 
            case SmoothFunctionType.RUN_DERIVATIVE: 
            case SmoothFunctionType.BASELINE: 
            default: return Convert.ToString(pItem.SmoothFunction);
            }
        }
    }
}
