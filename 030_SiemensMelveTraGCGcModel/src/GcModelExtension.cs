/*
 * Extension methods on SmoothItem that turn an item into display text: the detector id read from
 * its nearest SmoothArray ancestor, a detector label built from that id, and a readable name for
 * its smoothing function. GetDetectorName calls GetDetectorId, so both rely on the same ancestor
 * lookup.
 */
using System;

using Common;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;


namespace Siemens.MelveTra.GC.GcModel {
    static class GcModelExtension {
        /// <summary>
        /// A null item yields null. Otherwise the id is read from the nearest SmoothArray found up
        /// the parent chain.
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
            // For example, id 3 gives "Detector3". When no id is available, the fixed fallback
            // text is returned instead.
            if (id != null) return string.Format("Detector{0}", id);
            else return "Unkown";
        }

        /// <summary>
        /// The other wavelet types and any other value fall through to the enum's
        /// own name.
        /// </summary>
        internal static string GetFunctionName( this SmoothItem pItem ) {
            switch( pItem.SmoothFunction ) {
            case SmoothFunctionType.None: return "None";
            case SmoothFunctionType.Boxcar: return "Boxcar";
            case SmoothFunctionType.Gaussian: return "Gaussian";
            case SmoothFunctionType.SavitzkyGolay: return "Savitzky-Golay";
            case SmoothFunctionType.PeakPeakNoise: return "Peak-to-peak noise";
            case SmoothFunctionType.RmsNoise: return "RMS noise";
            case SmoothFunctionType.Wavelet: return "Wavelet (Haar)";
            case SmoothFunctionType.eWaveDaubechies: 
            case SmoothFunctionType.eWaveCoiflet: 
            case SmoothFunctionType.eWaveSymmlet: 
            default: return Convert.ToString(pItem.SmoothFunction);
            }
        }
    }
}
