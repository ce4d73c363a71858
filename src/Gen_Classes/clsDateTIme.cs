/*
 * Holds a date and time as six separate strings for data binding. Each setter stores its value and
 * raises PropertyChanged with that property's name, so bound views refresh. Values are stored as
 * given: nothing parses, validates or combines the parts.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace birthData.Gen_Classes
{
    public class clsDateTime : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string date;
        private string month;
        private string year;
        private string hour;
        private string minutes;
        private string seconds;
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                NotifyPropertyChanged();
            }
        }
        public string Month
        {
            get { return month; }
            set
            {
                month = value;
                NotifyPropertyChanged();
            }
        }

        public string Year
        {
            get { return year; }
            set
            {
                year = value;
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Hour, Minutes and Seconds pass their own names explicitly, which is the same name
        /// CallerMemberName would supply.
        /// </summary>
        public string Hour
        {
            get { return hour; }
            set
            {
                hour = value;
                NotifyPropertyChanged("Hour");
            }
        }
        public string Minutes
        {
            get { return minutes; }
            set
            {
                minutes = value;
                NotifyPropertyChanged("Minutes");
            }
        }
        public string Seconds
        {
            get { return seconds; }
            set
            {
                seconds = value;
                NotifyPropertyChanged("Seconds");
            }
        }
        /// <summary>
        /// CallerMemberName fills propertyName with the calling property's name. The
        /// null-conditional call raises the event only when a handler is attached. The method is
        /// virtual, so subclasses can change how change notices are raised.
        /// </summary>
        protected virtual void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

}
}
