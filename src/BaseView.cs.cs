/*
 * Base for bindable objects: CallerMemberName fills in the calling property's name, so setters
 * call OnPropertyChanged() bare.
 */
using System.ComponentModel;

namespace birthData
{
	class BaseView :INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
