/*
 * Pair of diagram items that ReferenceDiagram joins with a line from the source's center to the
 * target's; both ends are fixed at construction.
 */
using System;
using System.Windows;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class ReferenceDiagramConnection
    {
        public ReferenceDiagramItem Source
        {
            get;
            private set;
        }

        public ReferenceDiagramItem Target
        {
            get;
            private set;
        }

        public ReferenceDiagramConnection(ReferenceDiagramItem source, ReferenceDiagramItem target)
        {
            this.Source = source;
            this.Target = target;
        }
    }
}
