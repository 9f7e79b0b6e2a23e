/*
 * Holds data for a hardware and method diagram. HwDiagramModel keeps six public lists of diagram
 * elements for detectors, temperature controllers and pressure controllers. Its constructor fills
 * only the three hardware lists with fixed entries. DiagramHwElement wraps one item: an id, a
 * caption, an optional business object of the given type, a filter flag and an activation command.
 */
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Microsoft.Practices.Composite.Events;
using System;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    /// <summary>
    /// The Meth* lists are created empty and nothing here adds to them.
    /// </summary>
    internal class HwDiagramModel : INPC
    {
        public List<DiagramHwElement<GcDetector>> HwDetector = new List<DiagramHwElement<GcDetector>>();
        public List<DiagramHwElement<GcTemperatureController>> HwTempCtrl = new List<DiagramHwElement<GcTemperatureController>>();
        public List<DiagramHwElement<GcPressureController>> HwPresCtrl = new List<DiagramHwElement<GcPressureController>>();
        public List<DiagramMethodElement<GcDetector>> MethDetector = new List<DiagramMethodElement<GcDetector>>();
        public List<DiagramMethodElement<GcTemperatureController>> MethTempCtrl = new List<DiagramMethodElement<GcTemperatureController>>();
        public List<DiagramMethodElement<GcPressureController>> MethPresCtrl = new List<DiagramMethodElement<GcPressureController>>();
        
        public HwDiagramModel()
        {
            BuildDummyData();
        }

        /// <summary>
        /// Adds three detectors with ids 10 to 12, one temperature controller with id 20 and three
        /// pressure controllers with ids 40 to 42, all without a business object.
        /// </summary>
        private void BuildDummyData()
        {
            HwDetector.Add(new DiagramHwElement<GcDetector>(10, "TCD1"));
            HwDetector.Add(new DiagramHwElement<GcDetector>(11, "TCD2"));
            HwDetector.Add(new DiagramHwElement<GcDetector>(12, "TCD3"));
            HwTempCtrl.Add(new DiagramHwElement<GcTemperatureController>(20, "R_Oven"));
            HwPresCtrl.Add(new DiagramHwElement<GcPressureController>(40, "SR_1"));
            HwPresCtrl.Add(new DiagramHwElement<GcPressureController>(41, "SR_2"));
            HwPresCtrl.Add(new DiagramHwElement<GcPressureController>(42, "CAR"));

        }
    }
    /// <summary>
    /// T is limited to reference types so that the business object can default to null in the
    /// constructor.
    /// </summary>
    internal class DiagramHwElement<T> : INPC where T : class
    {
        private int _id;
        /// <summary>
        /// Id, Caption and BusinessObject can only be set in the constructor; HwId and Filtered
        /// stay writable from outside.
        /// </summary>
        public int Id
        {
            get { return _id; }
            private set { _id = value; }
        }

        private string _hwId;
        public string HwId
        {
            get { return _hwId; }
            set { _hwId = value; }
        }

        private string _caption;
        public string Caption
        {
            get { return _caption; }
            private set { _caption = value; }
        }

        private T _businessObject;
        public T BusinessObject
        {
            get { return _businessObject; }
            private set { _businessObject = value; }
        }

        private bool _filtered;
        public bool Filtered
        {
            get { return _filtered; }
            set { _filtered = value; }
        }

        /// <summary>
        /// Of all the properties, only ActivateCommand raises a change notification when it is set.
        /// </summary>
        private DelegateCommand _activateCommand;
        public DelegateCommand ActivateCommand
        {
            get { return _activateCommand; }
            set { SetField(ref _activateCommand, value, "ActivateCommand"); }
        }

        public DiagramHwElement(int id, string caption, T bo = null)
        {
            Id = id;
            Caption = caption;
            BusinessObject = bo;
        }
    }
}
