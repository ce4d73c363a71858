/*
 * Prompts for a group name and returns it through a task that callers await via PopupClosedTask;
 * either button completes it and closes the popup. The result is the entered text or "Cancel", and
 * save tells the two apart.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;




namespace birthData.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupAddFolder : Rg.Plugins.Popup.Pages.PopupPage
    {
        TaskCompletionSource<string> taskCompletionSource;
        KeyValuePair<string,string> selecteditem;
        public bool editorsave;

        public bool save;

        public Task<string> PopupClosedTask { get { return taskCompletionSource.Task; } }

        public string Foldername = "";

        public  PopupAddFolder( bool blnedit)
        {
            InitializeComponent();
            taskCompletionSource = new TaskCompletionSource<string>();

            // Edit mode changes only the heading and button labels; input and result handling stay
            // the same.
            if (blnedit)
            {
               
                this.lblheading.Text = "Rename Group";
                this.btnok.Text = "Rename";
            }
           
        }

        void Cancel_Click(object sender, EventArgs e)
        {
            save = false;
            // TrySetResult ignores later completions, so only the first press decides the result.
            taskCompletionSource.TrySetResult("Cancel");
            PopupNavigation.Instance.PopAsync(true);
        }

        void create_Clicked(object sender, EventArgs e)
        {
            // Null or empty text leaves the popup open and the task pending.
            if (!string.IsNullOrEmpty(entFolderName.Text))
            {
                save = true;
                taskCompletionSource.TrySetResult(this.entFolderName.Text); 
                PopupNavigation.Instance.PopAsync(true);
            }
            

        }
    }
}
