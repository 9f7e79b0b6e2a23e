using System;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart
{
    /// <summary>
    /// This class hold an annotation that can be drawn in a chart
    /// at a given coordinate.
    /// <para />
    /// It can also be considered as shareable user defined annotation,
    /// which can be placed in a viewer.
    /// </summary>
    public class FreeAnnotation
    {
        /// <summary>
        /// Gets or sets the X value in seconds.
        /// </summary>
        public double XAxis
        {
            get { return _xAxis; }
            set { _xAxis = value; }
        }
        /// <summary>
        /// A default annotation sits at the origin, is valid and has an empty text rather than
        /// null.
        /// </summary>
        private double _xAxis = 0;

        /// <summary>
        /// Gets or sets the Y value in volts.
        /// </summary>
        public double YAxis
        {
            get { return _yAxis; }
            set { _yAxis = value; }
        }
        private double _yAxis = 0;

        /// <summary>
        /// Gets or sets the flag if this annotation is valid or not
        /// </summary>
        public bool Valid
        {
            get { return _valid; }
            set { _valid = value; }
        }
        private bool _valid = true;

        /// <summary>
        /// Gets or sets the text of this annotation.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        private string _text = "";

        /// <summary>
        /// Constructor for a free annotation.
        /// </summary>
        public FreeAnnotation()
            : base()
        {
        }

        /// <summary>
        /// Constructor for a free annotation.
        /// </summary>
        /// <param name="xAxis">The X-value of the annotation in seconds</param>
        /// <param name="yAxis">The Y-value of the annotattion in volt</param>
        /// <param name="text">Annotation description</param>
        public FreeAnnotation(double xAxis, double yAxis, string text)
        {
            // Valid is set again here although the field starts true, so the two constructors
            // leave an annotation in the same state.
            _valid = true;
            _xAxis = xAxis;
            _yAxis = yAxis;
            _text = text;
        }

        /// <summary>
        /// Displays the current free annotation with all important properties.
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            // Each field is formatted with its own ToString, so a null Text throws a
            // NullReferenceException here; the two unit labels always read seconds and volts.
            return string.Format("FreeAnnotation: Valid='{0}', Text='{1}', " +
                "XAxis='{2}' seconds, YAxis='{3}' volts",
                _valid.ToString(), _text.ToString(), _xAxis.ToString(), _yAxis.ToString());
        }
    }
}
