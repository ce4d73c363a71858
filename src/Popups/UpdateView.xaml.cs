/*
 * Shows a popup listing pending record changes and lets the user confirm or cancel them. The
 * caller passes the list to the constructor, awaits PopupClosedTask, and gets "Done" or "Cancel"
 * once a button handler completes it and closes every popup. On confirm, chosen changes are posted
 * as JSON and the reply text replaces a local file. Each displaychanges item derives its enabled
 * flag and action label from status.
 */
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using SkiaSharp;
using Newtonsoft.Json.Linq;
using System.IO;

namespace birthData.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateView : PopupPage, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// TrySetResult ignores calls after the first, so a second button press does not throw.
        /// </summary>
        private TaskCompletionSource<string> taskCompletionSource;
        List<displaychanges> _changes;

        public Task<string> PopupClosedTask => taskCompletionSource.Task;
        public List<displaychanges> changes
        {
            get { return _changes; }
            set
            {
                _changes = value;
                // A null property name tells bindings that every property changed, so the whole
                // view refreshes.
                OnPropertyChanged(null);
            }
        }

        public UpdateView(List<displaychanges> lstchnages)
        {
            InitializeComponent();
            taskCompletionSource = new TaskCompletionSource<string>();

            changes = lstchnages;
            // Binding to the page itself lets the XAML reach the changes property directly.
            BindingContext = this;
        }

        async void btnConfirmClick(object sender, EventArgs e)
        {
            // Sends status 2 entries with update checked plus status 1 entries left unchecked;
            // status 0 entries are never sent.
            var itm = changes.Where(x => x.status == 2 && x.update == true).ToList();
            itm.AddRange(changes.Where(x => x.status == 1 && x.update == false).ToList());

            // With nothing chosen, no request or file write happens, but the result is still
            // "Done".
            if (itm.Count > 0)
            {
                //Save On Sever
                string responsestr = clsApi.webResponsePost(JsonConvert.SerializeObject(itm), "https://api.birthdata-service.example/bd/DelMultiple");

                List<birthdata> items = new List<birthdata>();
                items = Newtonsoft.Json.JsonConvert.DeserializeObject<List<birthdata>>(responsestr);

                // The raw response string, not the deserialized list, is written to Allbd.txt
                // followed by a line terminator.
                string sFile = Path.Combine(clsAPIbirthdatamethods.birthdatafile, "Allbd.txt");

                if (System.IO.File.Exists(sFile))
                {
                    System.IO.File.Delete(sFile);
                }
                using (StreamWriter writer = System.IO.File.CreateText(sFile))
                {
                    await writer.WriteLineAsync(responsestr);

                }
            }
            // The result is set before the popups close, so the awaiting caller resumes with
            // "Done".
            taskCompletionSource.TrySetResult("Done");
            PopupNavigation.Instance.PopAllAsync();
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            taskCompletionSource.TrySetResult("Cancel");
            PopupNavigation.Instance.PopAllAsync();
        }
    }
    public class displaychanges
    {
        public DateTime lastUpdatedt { get; set; }
        public string Name { get; set; }
        public string DateofBirth { get; set; }
        public string Place { get; set; }
        public string appName { get; set; }
        public string fileId { get; set; }
        public string Id { get; set; }
        public string Userid { get; set; }
        public bool update { get; set; }
        public int status { get; set; }
        public string filePath { get; set; }
        /// <summary>
        /// False only for status 0; any other value gives true.
        /// </summary>
        public bool Enabled
        {
            get
            {
                if (this.status.Equals(0))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// Status 0 gives "New Added", 1 gives "Edit Request", and any other value, negatives
        /// included, gives "Delete Request".
        /// </summary>
        public string Action
        {
            get
            {
                string actiontype = "";
                if (this.status.Equals(0))
                {
                    actiontype = "New Added";
                }
                else if (this.status.Equals(1))
                {
                    actiontype = "Edit Request";
                }
                else
                {
                    actiontype = "Delete Request";
                }
                return actiontype;
            }
        }

        /// <summary>
        /// As a public field, Newtonsoft includes Token when these items are serialized for the
        /// request; it copies clsGen.Token when each item is created.
        /// </summary>
        public string Token = clsGen.Token;
    }
}
