/*
 * A CSLA child list of CheckStdInfo objects whose CopyTo makes another list take this list's
 * values, pairing them by position.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel 
{
    /// <summary>
    /// Type-safe list of CheckStdInfo
    /// </summary>
    [Serializable()]
    public class CheckStdInfoList : GcBusinessListBase<CheckStdInfoList, CheckStdInfo>

  {
        public void CopyTo(CheckStdInfoList dest)
        {
            // Index i here pairs with index i in dest. Missing dest slots get clones, and dest
            // items beyond Count are kept. For example, with 3 sources and 1 dest, dest[0] is
            // updated and two clones are appended.
            for (int i = 0; i < Count; ++i)
            {
                if (dest.Count <= i)
                {
                    dest.Add(this[i].NewClone());
                }
                else
                {
                    this[i].CopyTo(dest[i]);
                }
            }
        }

        #region Data Access

        // called to create new CheckStdInfoList


        internal static CheckStdInfoList NewCheckStdInfoList()
        {
            return new CheckStdInfoList();
        }

        private CheckStdInfoList()
        { /* require use of factory method */ MarkAsChild(); }


        #endregion

    }
}
