using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// Possible annotation event types.
	/// </summary>
	public enum AnnotationEventType
	{
		/// <summary>
		/// Added an annotation.
		/// </summary>
		Added,
		/// <summary>
		/// Changed an annotation.
		/// </summary>
		Changed,
		/// <summary>
		/// Mouse down on an annotation.
		/// </summary>
		MouseDown,
		/// <summary>
		/// Mouse up on an annotation.
		/// </summary>
		MouseUp,
		/// <summary>
		/// Mouse left click on an annotation.
		/// </summary>
		LeftClick,
		/// <summary>
		/// Right click.
		/// </summary>
		ContextMenuPopup,
		/// <summary>
		/// Removed an annotation.
		/// </summary>
		Removed
	}
}
