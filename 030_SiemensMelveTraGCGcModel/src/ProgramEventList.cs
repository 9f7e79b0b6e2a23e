/*
 * Keeps the ProgramEvent children of a method as a CSLA child list. New rows created through data
 * binding are built by the parameterless factory, and serialization writes them sorted by id.
 */
using System;
using System.Linq;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.GcModel;
using System.ComponentModel;
using System.Xml.Linq;
using Common;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class ProgramEventList : GcBusinessListBase<ProgramEventList, ProgramEvent>
    {
        /// <summary>
        /// Re-runs the StartTime validation rules on every event.
        /// </summary>
        internal void CheckStartTimeRules()
        {
            foreach (ProgramEvent evt in this)
            {
                evt.CheckRules("StartTime");
            }
        }

        /// <summary>
        /// Supplies the new item so that binding creates a ProgramEvent that is already marked as a
        /// child. Its id keeps its default value.
        /// </summary>
        protected override void OnAddingNew(AddingNewEventArgs e)
        {
            e.NewObject = ProgramEvent.NewProgramEvent();

            base.OnAddingNew(e);
        }

        #region Child Factory

        internal void WriteXml(XElement parent, uint objectVersion)
        {
            XElement list = new XElement("ProgramEventList");

            // Sorting makes the output order independent of list order; for example, ids 3, -1 and
            // -2 are written as -2, -1, 3.
            foreach (ProgramEvent evt in this.OrderBy(p => p.Id))
            {
                evt.WriteXml(list, objectVersion);
            }

            parent.Add(list);
        }

        internal static ProgramEventList NewProgramEventList()
        {
            return new ProgramEventList();
        }

        private ProgramEventList()
        {
            MarkAsChild();
            // no data fetch required
        }

        #endregion
    }
}
