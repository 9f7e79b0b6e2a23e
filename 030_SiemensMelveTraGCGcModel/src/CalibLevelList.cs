using System;
using System.Linq;
using System.Xml.XPath;
using System.Data;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;
using Utils = Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel 
{
    /// <summary>
    /// Type-safe list of CalibLevel
    /// </summary>
    [Serializable()]
    public class CalibLevelList : GcBusinessListBase<CalibLevelList, CalibLevel>

    {
        /// <summary>
        /// Highest Level among levels not used for the FPD exponent; -1 when the list is empty or
        /// every level is an FPD exponent level.
        /// </summary>
        public int HighestLevelUsed
        {
            get 
            {
                int level = -1;
                foreach (CalibLevel cl in this)
                {
                    if (cl.Level > level && !cl.IsUsedForFpdExponent)
                    {
                        level = cl.Level;
                    }
                }
                return level;
            }
        }

        public void CopyTo(CalibLevelList dest)
        {
            // Levels are matched by Level number. Destination levels with no matching source level
            // are removed first, and ToList takes a snapshot so the list is not changed while it
            // is being enumerated.
            foreach (CalibLevel destLevel in dest.Where(p => (!this.Any(q => q.Level == p.Level))).ToList())
            {
                dest.RemoveWithoutUndo(destLevel);
            }
            foreach (CalibLevel srcLevel in this)
            {
                // A matching level is updated in place and a copy of an unmatched one is added, so dest ends
                // up with exactly the source's levels.
                CalibLevel destLevel = dest.FirstOrDefault(p => p.Level == srcLevel.Level);
                if (destLevel != null)
                {
                    srcLevel.CopyTo(destLevel);
                }
                else
                {
                    dest.Add(srcLevel.NewClone());
                }
            }
        }


        #region Data Access

        // called to create new CalibLevelList


        internal static CalibLevelList NewCalibLevelList()
        {
            return new CalibLevelList();
        }

        /// <summary>
        /// Created only through the factory and always as a child of its parent object.
        /// </summary>
        private CalibLevelList()
        { /* require use of factory method */ MarkAsChild(); }


        #endregion

    }
}
