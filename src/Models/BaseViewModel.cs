/*
 * Base class for bindable models: setters call OnPropertyChanged with no argument and the caller's
 * member name is filled in for them.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;  

namespace birthData.Models
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so derived types can add work on each change; with no subscribers the call does
        /// nothing.
        /// </summary>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyname = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }
    }
}
