namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// One property a <see cref="PropViewUserControl"/> shows: the property's path on the shown
    /// object, its caption (a string table id or text) and whether it may be edited.
    /// </summary>
    public class PropView
    {
        /// <summary>Path of the property on the shown object, e.g. "Name".</summary>
        public string Path { get; set; }

        /// <summary>Caption (string table id or text); the path when not set.</summary>
        public string Caption { get; set; }

        /// <summary>Whether the value is only shown.</summary>
        public bool ReadOnly { get; set; }
    }
}
