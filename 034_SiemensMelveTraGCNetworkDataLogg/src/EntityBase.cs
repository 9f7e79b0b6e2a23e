using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
	/// <summary>
	/// Change notices for the archive entities written beside Alarm and Cycle: PropertyChanging
	/// fires before a field changes, so the change tracker keeps the original state, and an equal
	/// value raises nothing (arrays are compared by reference).
	/// </summary>
	public abstract class EntityBase : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		protected void Set<T>(ref T field, T value, string propertyName)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return;
			SendPropertyChanging();
			field = value;
			SendPropertyChanged(propertyName);
		}

		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
				PropertyChanging(this, emptyChangingEventArgs);
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
