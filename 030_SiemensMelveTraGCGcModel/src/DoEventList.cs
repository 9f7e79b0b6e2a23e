/*
 * Holds the digital-output events of a method as a child list that starts empty. New rows added
 * through data binding get a fresh DoEvent, start-time rules can be re-run across all events, and
 * the events are written as XML in ascending Id order.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Csla;
using System.Xml.Linq;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class DoEventList : GcBusinessListBase<DoEventList, DoEvent>
    {
        #region Methods

        internal void CheckStartTimeRules()
        {
            foreach (DoEvent doEvent in this)
                doEvent.CheckRules("StartTime");
        }

        #endregion Methods

        #region Override methods

        /// <summary>
        /// Supplies the new item from the parameterless factory, so data-bound adds create a child
        /// DoEvent with no Id loaded.
        /// </summary>
        protected override void OnAddingNew(AddingNewEventArgs e)
        { e.NewObject = DoEvent.NewDoEvent(); base.OnAddingNew(e); }
        #endregion

        #region Data Access

        internal void WriteXml(XElement parent, uint objectVersion)
        {
            XElement doEventListElement = new XElement("DigitalOutputEventList");
            foreach (DoEvent doEvent in (from p in this orderby p.Id select p))
            {
                doEvent.WriteXml(doEventListElement, objectVersion);
            }
            parent.Add(doEventListElement);
        }
        #endregion Data Access

        #region Factory Methods

        internal static DoEventList NewDoEventList()
        {
            return new DoEventList();
        }

        private DoEventList()
        {
            MarkAsChild();
        }

        #endregion Factory Methods
    }
}
