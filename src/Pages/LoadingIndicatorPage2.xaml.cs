/*
 * Shows a loading page whose bindings read from an ActivityText object set as its binding context;
 * setting LabelText raises PropertyChanged so bound views refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingIndicatorPage2 : ContentPage
    {
        /// <summary>
        /// Code holding the page can change the displayed text through this field's LabelText.
        /// </summary>
        public ActivityText activity = new ActivityText();

        public LoadingIndicatorPage2()
        {
            InitializeComponent();
            // Set after InitializeComponent so the page's bindings resolve against activity.
            this.BindingContext = activity;
        }

        protected override void OnAppearing()
        {
        }
    }

    public class ActivityText : INotifyPropertyChanged
    {
        string _LabelText;
        public string LabelText
        {
            get { return _LabelText; }
            set
            {
                _LabelText = value;
                // CallerMemberName supplies "LabelText"; the event fires even when the value is
                // unchanged.
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional skips raising when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
