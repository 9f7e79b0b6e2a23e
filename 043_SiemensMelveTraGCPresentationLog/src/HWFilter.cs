/*
 * Decides whether a hardware item is shown in a filtered WPF collection view. A filter is accepted
 * when its submodule-type test, optionally inverted by ExcludeMode, passes and the shared
 * TrainFilter.Global also matches. SubmoduleTypes feeds a lookup set used by that test. Changes to
 * the shared train filter are relayed as this object's own change notifications, so views can
 * refresh.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class HWFilter : InpcViewModel
    {

        /// <summary>
        /// Filters builds a new list on every read, so Global is its own instance, the third entry:
        /// "NotControllerOwned", which excludes the listed types.
        /// </summary>
        static HWFilter() {
            Global = HWFilterManager.Filters[2];
        }

        public static HWFilter Global { get; set; }

        public HWFilter()
        {
            // Raises "TrainFilter" whenever the shared train filter changes; each instance
            // subscribes for itself.
            Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.TrainFilter.Global.PropertyChanged += (s, e) => { OnPropertyChanged(nameof(TrainFilter)); };
            PropertyChanged += (s, e) => { OBJECT.CS3Trace(this).Info(p => e.PropertyName); };
        }

        public HashSet<HardwareSubmoduleType> TypeSet { get; set; }
        public string Name { get; set; }
        bool excludeMode;
        public bool ExcludeMode
        {
            get
            {
                return excludeMode;
            }
            set
            {
                SetField(ref excludeMode, value, "ExcludeMode");
            }
        }

        HardwareSubmoduleType[] submoduleTypes;
        public HardwareSubmoduleType[] SubmoduleTypes
        {
            get
            { return submoduleTypes; }
            set
            {
                submoduleTypes = value;
                // A null array leaves TypeSet null, which makes match accept every type; an empty
                // array makes match reject every type.
                TypeSet = value == null ? null : new HashSet<HardwareSubmoduleType>(value);
                OnPropertyChanged(nameof(SubmoduleTypes));
            }
        }

        public System.Windows.Data.FilterEventHandler Filter
        {
            get
            {
                // Each read returns a new delegate.
                return (s, ev) => { ev.Accepted = EvalFiter(ev.Item); };
            }
        }


        /// <summary>
        /// Returns false for null items and for any exception, such as an item lacking
        /// HardwareIdDecoded, which is logged. Example: the type is in TypeSet and ExcludeMode is
        /// true, so true != true gives false and the item is hidden.
        /// </summary>
        public bool EvalFiter(object item)
        {
            var ret = false;
            try
            {
                dynamic hardwareItem = item;
                ret = item != null && match(hardwareItem.HardwareIdDecoded) != ExcludeMode && Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.TrainFilter.Global.Match(hardwareItem);
            }
            catch (Exception e) {
                OBJECT.CS3Trace(this).Error(p => e.Message);
            }

            return ret;
        }

        bool match(HardwareIdDecoder hw)
        {
            return TypeSet == null || TypeSet.Contains(hw.SubmoduleType);
        }
    }
}
