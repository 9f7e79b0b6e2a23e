/*
 * Represents a method element on a diagram as an integer id, set once by the constructor, plus an
 * optional link to a DiagramHwElement of the same type argument, which can be attached or replaced
 * later.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;
namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    internal class DiagramMethodElement<T> :INPC
    where T:class
    {
        private int _id;
        private DiagramHwElement<T> _hwElement;

        public int Id
        {
            get
            {
                return _id;
            }
            // Only the constructor assigns the id, so it stays fixed for the life of the element.
            private set
            {
                _id = value;
            }
        }

        public DiagramHwElement<T> HwElement
        {
            get
            {
                return _hwElement;
            }
            set
            {
                _hwElement = value;
            }
        }
        /// <summary>
        /// The hardware element is optional; it is null when omitted.
        /// </summary>
        public DiagramMethodElement(int id , DiagramHwElement<T> hwElement = null)
        {
            Id = id;
            HwElement = hwElement;
        }
    }
}
