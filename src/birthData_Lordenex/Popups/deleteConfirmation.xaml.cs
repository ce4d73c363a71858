/*
 * Shows the birthdata records awaiting deletion and lets the user confirm or cancel. Confirm posts
 * the list as JSON to a confirm endpoint, cancel posts it to a restore endpoint, and either one
 * completes PopupClosedTask and closes the popup, so callers await that task for the outcome.
 */
using birthData.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData_Lordenex.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class deleteConfirmation : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Completed once by either button. The IsCompleted checks stop a second tap from calling
        /// SetResult again, which would throw.
        /// </summary>
        TaskCompletionSource<bool> taskCompletionSource;
        public Task<bool> PopupClosedTask => taskCompletionSource.Task;
        public List<birthdata> deletedBD = new List<birthdata>();

        public deleteConfirmation(List<birthdata> bd)
        {
            taskCompletionSource = new TaskCompletionSource<bool>();
            InitializeComponent();
            // Replaces the empty initial list with the caller's list, which both buttons serialize
            // and post.
            deletedBD = bd;  
            lblMessage.Text = "Received Delete Request of " + bd.Count.ToString() + " birthdata";
            lstFiles.ItemsSource = bd;
        }

        private void btnConfirm_Clicked(object sender, EventArgs e)
        {
            if (taskCompletionSource.Task.IsCompleted) return;
            var data = birthData.clsApi.chkErrstatus(birthData.clsApi.webResponsePost(JsonConvert.SerializeObject(deletedBD), "https://api.birthrecords.example/bd/confirmDelete"));
            // Success only when the first returned element is "1". Any other value completes with
            // false.
            if (data[0] == "1") {
                taskCompletionSource.SetResult(true);
                // Success pops every popup on the stack, while failure pops only this one.
                PopupNavigation.Instance.PopAllAsync();
            }
            else
            {
                taskCompletionSource.SetResult(false);
                PopupNavigation.Instance.PopAsync();
            }

        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            if (taskCompletionSource.Task.IsCompleted) return;
            // The restore response is not checked, and the result is false either way.
            var data = birthData.clsApi.chkErrstatus(birthData.clsApi.webResponsePost(JsonConvert.SerializeObject(deletedBD), "https://api.birthrecords.example/bd/restoreBD"));
            taskCompletionSource.SetResult(false);
            PopupNavigation.Instance.PopAsync();
        }
    }
}
