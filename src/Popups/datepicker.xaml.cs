/*
 * A popup page where tapping a date button highlights it in light green and clears the previously
 * tapped one, forwarding each tap and each "next" click to subscribers through its events. Cancel
 * pops the top popup. PopupClosedTask exposes a string task from a completion source created in
 * the constructor.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace birthData.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class datepicker : PopupPage
    {
        private Button btnCurrent;
        private Button btnPrevious;
        public event EventHandler btnDateChange;
        public event EventHandler btnNextChange;
        public event EventHandler btnClose;
        private TaskCompletionSource<string> taskCompletionSource;
        public Task<string> PopupClosedTask { get { return taskCompletionSource.Task; } }
        public string date = "";

        public datepicker()
        {

            InitializeComponent();
            taskCompletionSource = new TaskCompletionSource<string>();
        }
        void btnNext_Click(object sender, EventArgs e)
        {
            if (btnNextChange != null)
                btnNextChange(sender, e);
        }
        void btnCancel(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PopAsync();
        }
        void Button_Clicked(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            btnCurrent = btn;
            btnCurrent.BackgroundColor = Color.LightGreen;
            // The first tap has no previous button, so the tapped one becomes the previous one and
            // stays highlighted.
            if (btnPrevious == null)
            {
                btnPrevious = btn;
                btnPrevious.BackgroundColor = Color.LightGreen;
            }
            // Tapping a different button clears the old highlight, so only one button stays green.
            if (btnPrevious != btnCurrent)
            {
                btnPrevious.BackgroundColor = Color.Transparent;
                btnPrevious = btn;
            }
            // Subscribers receive the tapped button as sender.
            if (btnDateChange != null)
                btnDateChange(sender, e);
        }
    }
}
