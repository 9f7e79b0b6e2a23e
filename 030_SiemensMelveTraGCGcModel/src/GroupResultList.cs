using System;

using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class GroupResultList : GcBusinessListBase<GroupResultList, GroupResult>
    {
        /// <summary>
        /// Creates an empty group result list object
        /// </summary>
        /// <returns>The new GroupResult object</returns>
        internal static GroupResultList NewGroupResultList()
        {
            // The list is created as a child so it is saved through its owning GroupResultArray.
            return new GroupResultList();
        }

        /// <summary>
        /// Private constructor for GroupResultList object
        /// </summary>
        private GroupResultList()
        {
            // force value to be false
            MarkAsChild();
            // no need construct other sub-objects because GcBusinessListBase has nothig new.
        }
   }
}
