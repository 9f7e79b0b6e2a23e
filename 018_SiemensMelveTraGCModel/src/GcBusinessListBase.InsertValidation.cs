/*
 * Adds a bounds check on insert positions to the generic list base class.
 */
using System;
using System.Collections.Generic;

using System.Linq;


using Csla.Core;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    public abstract partial class GcBusinessListBase<T, C>
    {
        // Validation utility method for list Insert In list borders.
        protected void ValidateInsertYIndexes(int index)
        {
            // Count itself is allowed because inserting there appends: for a list of 3, index 3
            // passes and index 4 throws.
            if ((index < 0) || (index > this.Count))
                throw new System.ArgumentOutOfRangeException();
        }
    }
}
