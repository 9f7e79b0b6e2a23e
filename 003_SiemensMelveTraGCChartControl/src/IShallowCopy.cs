using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// An interface representing an object that has a ShallowCopy method.
	/// </summary>
	public interface IShallowCopy<T>
	{
		/// <summary>
		/// Makes a shallow copy of this object.
		/// </summary>
		/// <returns>
		/// A shallow copy of this object.
		/// </returns>
		T ShallowCopy();
	}
}
