/*
 * View model that switches the global hardware filter between two entries of the filter manager's
 * list. One lazily created instance is shared by all controls that use it.
 */
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class HWFilterVM : InpcViewModel
    {
        static HWFilterVM sharedInstance;

        public static HWFilterVM SharedInstance
        {
            get
            {
                if (sharedInstance == null)
                {
                    sharedInstance = new HWFilterVM();
                }
                return sharedInstance;
            }
        }

        bool showAll;

        public bool ShowAll
        {
            get { return this.showAll; }
            set
            {
                // true copies entry 0 and false copies entry 2 into the existing global filter
                // object, field by field. The list must hold at least three filters.
                HWFilter fl = value ? this.FilterList[0] : this.FilterList[2];
                HWFilter.Global.Name = fl.Name;
                HWFilter.Global.SubmoduleTypes = fl.SubmoduleTypes;
                HWFilter.Global.ExcludeMode = fl.ExcludeMode;
                this.SetField<bool>(ref this.showAll, value, "ShowAll");
            }
        }


        public HWFilterVM()
        {

        }

        public List<HWFilter> FilterList { get { return HWFilterManager.Filters; } }
    }
}
