/*
 * EventArgs subclass carrying analyzer info for view-level events. Unlike
 * OpenAnalyzerEventArgument, its property has a public setter.
 */
using System;
using Siemens.MelveTra.GC.Model;

namespace Siemens.MelveTra.GC.PresentationLogic.Views
{
    public class OpenAnalyzerEventArgs : EventArgs
    {
        public OpenAnalyzerEventArgs(GcAnalyzerInfo info)
        {
            AnalyzerInfo = info;
        }
        public GcAnalyzerInfo AnalyzerInfo { get; set; }
    }
}
