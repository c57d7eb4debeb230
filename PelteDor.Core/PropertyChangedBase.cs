/*
 * Base for objects that raise PropertyChanged: SetProperty stores a new value only when
 * Object.Equals finds it different, and only then, if asked, raises the event through
 * NotifyPropertyChanged.
 */
using System;
using System.ComponentModel;

namespace PelteDor.Core
{
	public abstract class PropertyChangedBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public void NotifyPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public void SetProperty<T>(String propertyName, ref T propertyField, T value, bool performNotify)
		{
			// Object.Equals treats two nulls as equal, so setting null over null raises nothing.
			if (Object.Equals(value, propertyField) == false)
			{
				propertyField = value;

				if (performNotify)
				{
					NotifyPropertyChanged(propertyName);
				}
			}
		}

		public void SetProperty<T>(String propertyName, ref T propertyField, T value)
		{
			SetProperty<T>(propertyName, ref propertyField, value, true);
		}
	}
}
