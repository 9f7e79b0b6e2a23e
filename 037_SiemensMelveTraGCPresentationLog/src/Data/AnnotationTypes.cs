using System;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart.Data
{
	/// <summary>
	/// Different types of anntations
	/// </summary>
	public enum AnnotationTypes
	{
		/// <summary>Baseline</summary>
		BL = 0,
		/// <summary>Baseline was edited manually</summary>
		RTW = 1,
		/// <summary>Peak found</summary>
		PT = 2,
	}
}
