/*
 * Holds one entry of the year grid and raises PropertyChanged when its selected flag is set, so a
 * button bound to it can update its background.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace birthData.DateTimePicker
{
    public class clsyears : INotifyPropertyChanged
    {
        /// <summary>
        /// Has no change notification, so a new value here does not refresh text that is already
        /// bound.
        /// </summary>
        public int year { get; set; }

        public override string ToString()
        {
            return year.ToString();
        }

        private bool _isselected;
        public bool isselected
        {
            get
            {
                return _isselected;
            }
            set
            {
                // Raises the event on every set, even when the value does not change.
                _isselected = value;

                OnPropertyChanged(nameof(isselected));
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;




        protected virtual void OnPropertyChanged([CallerMemberName]string propertyname = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }





    }
}
