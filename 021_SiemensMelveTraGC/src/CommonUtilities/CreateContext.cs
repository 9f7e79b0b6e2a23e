/*
 * Captures the call stack at the moment an instance is constructed and keeps it as text in About,
 * one line per frame giving the declaring type and method name, innermost frame first.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public class CreateContext
    {
        private string About { get; set; }

        public CreateContext()
        {
            StringBuilder sb = new StringBuilder();
            StackTrace trace = new StackTrace();

            StackFrame[] frames = trace.GetFrames();
            foreach (StackFrame frame in frames)
            {
                sb.AppendLine(frame.GetMethod().DeclaringType + " " + frame.GetMethod().Name);
            }

            About = sb.ToString();
        }
    }
}
