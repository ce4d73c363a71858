using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace birthData.DateTimePicker
{
    /// <summary>
    /// The time counterpart of DatePkr: hour, minutes and seconds picked in turn from the Hour,
    /// Minutes and Seconds views; PopupClosedTask completes when it closes.
    /// </summary>
    public partial class TimePkr : PopupPage
    {
        private TaskCompletionSource<string> taskCompletionSource;
        public Task<string> PopupClosedTask { get { return taskCompletionSource.Task; } }

        public string hour;
        public string minutes;
        public string seconds;

        // The picker shown: 0 hour, 1 minutes, 2 seconds.
        private int popup;

        public TimePkr(string hour, string minutes, string seconds, int popup = 0)
        {
            InitializeComponent();
            taskCompletionSource = new TaskCompletionSource<string>();
            this.hour = hour;
            this.minutes = minutes;
            this.seconds = seconds;
            this.popup = popup;
            ShowPicker();
        }

        void ShowPicker()
        {
            hourview.IsVisible = popup == 0;
            minutesview.IsVisible = popup == 1;
            secondsview.IsVisible = popup == 2;
        }

        /// <summary>
        /// Hour leads to minutes and minutes to seconds; after the seconds the picker closes.
        /// </summary>
        void NextPicker()
        {
            if (popup < 2)
            {
                popup++;
                ShowPicker();
            }
            else
            {
                ClosePicker();
            }
        }

        async void ClosePicker()
        {
            taskCompletionSource.TrySetResult("Ok");
            await PopupNavigation.Instance.PopAsync(true);
        }

        #region Events

        // Each view passes on the tapped button, whose Text is the value.
        async void OnHourClick(object sender, EventArgs e)
        {
            hour = ((Button)sender).Text;
            await Task.Delay(200);
            NextPicker();
        }

        async void OnMinutesClick(object sender, EventArgs e)
        {
            minutes = ((Button)sender).Text;
            await Task.Delay(200);
            NextPicker();
        }

        async void OnSecondsClick(object sender, EventArgs e)
        {
            seconds = ((Button)sender).Text;
            await Task.Delay(200);
            NextPicker();
        }

        void btnPrevious_Click(object sender, EventArgs e)
        {
            if (popup > 0)
            {
                popup--;
                ShowPicker();
            }
        }

        void btnNext_Click(object sender, EventArgs e)
        {
            NextPicker();
        }

        void btnClose_Click(object sender, EventArgs e)
        {
            ClosePicker();
        }

        #endregion
    }
}
