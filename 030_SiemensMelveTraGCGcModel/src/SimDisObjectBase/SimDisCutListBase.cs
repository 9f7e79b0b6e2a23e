/*
 * Provides the base list for cuts, filling each cut's ToTemp from the cut after it and computing
 * averages item by item.
 */
namespace Siemens.MelveTra.GC.GcModel.SimDisObjectBase
{
    using System;
    using System.Linq;
    using Siemens.MelveTra.GC.CommonUtilities;

    [Serializable()]
    public abstract class SimDisCutListBase<T, C> : SimDisObjectListBase<T, C>
        where T : SimDisCutListBase<T, C>
        where C : SimDisCutBase<C>, new()
    {
        public void FillToTemp()
        {
            if(this.Count <= 0)
                return;

            // Each ToTemp becomes the next cut's FromTemp and the last cut gets RT_MAX, e.g.
            // FromTemps 10, 50, 90 give ToTemps 50, 90, RT_MAX; a single cut only gets RT_MAX.
            C pCutPrev = this[0];
            C pCut = null;
            for (int nIndex = 1; nIndex < this.Count; nIndex++)
            {
                pCut = this[nIndex];
                pCutPrev.ToTemp = pCut.FromTemp;
                pCutPrev = pCut;
            }
            pCutPrev.ToTemp = Constants.RT_MAX;
        }
        
        /// <summary>
        /// Calc average temperatures if needed
        /// </summary>
        public void FillAvgTemp()
        {
            foreach(C cut in this)
                cut.CalcAvgTemp();
        }
    }
}
