/*
 * Keeps a peak list in step with the used named peaks of the owning method. Peaks without a used
 * match are removed, the remaining peaks are synchronised, and missing peaks are created. With
 * storeChange false the same pass only reports what would change, stopping at the first removal or
 * addition it finds. The returned EChange is the OR of the flags from every step.
 */
using System;
using System.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel.SimDisObjectBase
{
  [Serializable]
  public abstract class SimDisPeakListBase<T, C> : GcBusinessListBase<T, C>
    where T : SimDisPeakListBase<T, C>
    where C : SimDisPeakBase<C>, new()
  {
    #region Public Methods

    public EChange SynchronizeWithNamedPeakArray(bool storeChange)
    {
      EChange meChange = EChange.eChgNone;

      NamedPeakArray myNamedPeakArray = null;

      // With no parent method or no named peak array, nothing is compared and eChgNone is
      // returned.
      Method myMethod = AnalyzerContext.GetParentMethod(this);

      if (myMethod != null)
      {
        myNamedPeakArray = myMethod.SimDisNamedPeakArray;
      }

      if (myNamedPeakArray != null)
      {
        bool bRemoved = false;
        // The search is repeated after each removal rather than done in a loop over the list,
        // because removing items during a foreach would break the enumeration.
        C mySimDisPeak = this.FirstOrDefault(p1 => !myNamedPeakArray.NamedPeakList.Where(p => p.IsUsed).Any(p2 => p2.CalibObject.Id == p1.ID));

        while (mySimDisPeak != null)
        {
          meChange |= EChange.eChgRemoved;

          if (!storeChange)
          {
            break;
          }

          this.RemoveWithoutUndo(mySimDisPeak);
          mySimDisPeak.Dispose();
          bRemoved = true;

          mySimDisPeak = this.FirstOrDefault(p1 => !myNamedPeakArray.NamedPeakList.Where(p => p.IsUsed).Any(p2 => p2.CalibObject.Id == p1.ID));
        }

        foreach (C sdp in this)
        {
          NamedPeak myNamedPeak = myNamedPeakArray.NamedPeakList.FirstOrDefault(p => p.CalibObject.Id == sdp.ID);

          meChange |= (sdp.Synchronize(myNamedPeak, storeChange));
        }

        bool bAdded = false;

        // Missing peaks are appended in ascending ExpectedRT order.
        IOrderedQueryable<NamedPeak> myNamedPeakEnumerable = myNamedPeakArray.NamedPeakList.Where(p => p.IsUsed).OrderBy(p => p.ExpectedRT);

        foreach (NamedPeak np in myNamedPeakEnumerable)
        {
          C mySimDisPeak2 = this.FirstOrDefault(p => p.ID == np.CalibObject.Id);

          if (mySimDisPeak2 == null)
          {
            meChange |= (EChange.AllSimDisPeakProperties);

            if (!storeChange)
            {
              break;
            }

            mySimDisPeak2 = new C();

            mySimDisPeak2.ID = np.CalibObject.Id;
            mySimDisPeak2.Synchronize(np, storeChange);
            mySimDisPeak2.SetDefaultPropertyValues();
            this.Add(mySimDisPeak2);
            bAdded = true;
          }
        }

        // Derived lists override UpdateItemPropertyValues to recompute item values after peaks are
        // added or removed; the base version does nothing.
        if (bRemoved || bAdded)
        {
          UpdateItemPropertyValues();
        }
      }

      return meChange;
    }

    #endregion Public Methods

    protected virtual void UpdateItemPropertyValues()
    {
      // Does nothing in base class
    }
  }
}
