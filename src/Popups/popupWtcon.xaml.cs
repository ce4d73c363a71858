/*
 * A popup page reports how it was closed through a task that completes with "Apply" or "Cancel".
 * The button handlers set the result and then pop the page, and the disappearing override sets
 * "Cancel" only if no button answered first.
 */
using Rg.Plugins.Popup.Services;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;

namespace birthData.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popupWtcon : Rg.Plugins.Popup.Pages.PopupPage
    {
        private TaskCompletionSource<string> taskCompletionSource;

        /// <summary>
        /// Callers await this; it completes once, with the first result set.
        /// </summary>
        public Task<string> PopupClosedTask { get { return taskCompletionSource.Task; } }
        public popupWtcon()
        {
            InitializeComponent();

            taskCompletionSource = new TaskCompletionSource<string>();
        }

        private void Cancel_Clicked(object sender, System.EventArgs e)
        {
            // TrySetResult returns false once the task is already completed, so a later tap cannot
            // change the answer.
            if (!taskCompletionSource.TrySetResult("Cancel"))
                return;
            PopupNavigation.Instance.PopAsync(true);
        }

        private void Applu_clicked(object sender, System.EventArgs e)
        {
            if (!taskCompletionSource.TrySetResult("Apply"))
                return;
            PopupNavigation.Instance.PopAsync(true);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // After Apply has already popped the page, this TrySetResult fails and the result
            // stays "Apply".
            taskCompletionSource.TrySetResult("Cancel");
        }
    }
}
