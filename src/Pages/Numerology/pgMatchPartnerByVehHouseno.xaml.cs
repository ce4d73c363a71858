/*
 * Shows a name and date of birth and lets the user enter phone numbers, each reduced by
 * clsNumerology to a number and marked against two numbers derived from that date. The birth data
 * comes from the NumerologyInput property, else from JSON stored under bd, else from fixed
 * defaults. appear binds the list once and recomputes both label numbers, and phonenumber_Clicked
 * reads those labels, so they must be set before it runs. Saving new birth data through a popup
 * replaces the fields, clears the list and reruns appear.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Gen_Classes;
using Newtonsoft.Json;
using birthData.Models;
using birthData.Popups;
using Xamarin.Forms.PlatformConfiguration;

namespace birthData.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgMatchPartnerByVehHouseno : ContentPage
    {
        ObservableCollection<clsresult> obbyPhoneno = new ObservableCollection<clsresult>();
        ObservableCollection<clsresult> obbycarNo = new ObservableCollection<clsresult>();
        /// <summary>
        /// Date parts are kept as strings because they are concatenated before numerology totals
        /// are taken.
        /// </summary>
        string name, dd, mm, yy;
        public pgMatchPartnerByVehHouseno()
        {
            InitializeComponent();
            BindingContext = this;
            string dob = "";
            if (clsGen.CheckPropertiesContains("NumerologyInput"))
            {
                bdshort input = (bdshort)Application.Current.Properties["NumerologyInput"];
                name = input.Name;
                dob = input.Date + "/" + input.Month + "/" + input.Year;
                dd = input.Date;
                mm = input.Month;
                yy = input.Year;
            }
            else if (clsGen.CheckPropertiesContains("bd"))
            {
                // The bd property holds a JSON string rather than an object, so it is deserialized
                // here.
                birthdata bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());
                name = bd.Name;
                dob = bd.Date + "/" + bd.Month + "/" + bd.Year;
                dd = bd.Date;
                mm = bd.Month;
                yy = bd.Year;
            }
            else
            {
                name = "Alex Sample";
                dob = "01/01/2000";
                dd = "01";
                mm = "01";
                yy = "2000";
            }
            lblName.Text = name;
            lblDOB.Text = dob;
        }

        protected override void OnAppearing()
        {
            appear();
        }
        void appear()
        {
            // The collection is bound only on first appearance, so entries survive later
            // appearances of the page.
            if (listViewmbyPhone.ItemsSource == null)
            {
            obbyPhoneno = new ObservableCollection<clsresult>
            {
                 
            };
            listViewmbyPhone.ItemsSource = obbyPhoneno;
            }

            // The day, month and year strings are joined before totalling, so defaults "01", "01",
            // "2000" pass "01012000".
            lblLifepathno.Text = clsNumerology.calNumberTotal(dd + mm + yy).ToString();
            lblBNo.Text = clsNumerology.calNumberTotal(dd).ToString();
        }

        string[] getCompatibleRes(int no)
        {
            // The first result is matched against the life-path label and the second against the
            // day label; both read label text, so they reflect the last appear call.
            return new string[] {no + " " + checkDOBres(no, lblLifepathno.Text), 
                no + " " + checkDOBres(no, lblBNo.Text) };
        }

        string checkDOBres(int no, string matchno)
        {
            // Contains below is a substring test on the strings returned here.
            string friendlyNos = clsNumerology.getFriendlyNums(no);
            string unfriendlyNos = clsNumerology.getUNFriendlyNums(no);

            if (friendlyNos.Contains(matchno))
            {
                return "✔️";
            }
            if (unfriendlyNos.Contains(matchno))
            {
                return "❌";
            }

            // N marks a number found in neither the friendly nor the unfriendly set.
            return "N";
        }

        void phonenumber_Clicked(object sender, EventArgs e)
        {
            string phoneno = entphno.Text;
            int no = clsNumerology.calNumberTotal(phoneno);
            string[] res = getCompatibleRes(no);

            // A row is skipped only when all four fields equal an existing row, so re-entering the
            // same number adds nothing.
            if (!obbyPhoneno.Any(x => x.Name == phoneno && x.No == no.ToString()
            && x.Result == res[0] && x.Result1 == res[1]))
            {
                obbyPhoneno.Add(new clsresult
                {
                    Name = phoneno,
                    No = no.ToString(),
                    Result = res[0],
                    Result1 = res[1]
                });
            }
        }

        async void editBd_CLick(object sender, EventArgs e)
        {
            // The popup starts with the current birth data.
            bdShortInput popup = new bdShortInput { dd = dd, mm = mm, yy = yy, name = name, appear = false };
            await PopupNavigation.Instance.PushAsync(popup);
            // Awaiting the close task blocks until the popup reports how it was closed; only save
            // applies changes.
            string res = await popup.PopupClosedTask;
            if (res == "save")
            {
                string result = popup.name;
                string result1 = popup.DOB;
                name = popup.name;
                lblName.Text = popup.name;
                lblDOB.Text = popup.dd + "/" + popup.mm + "/" + popup.yy;
                dd = popup.dd;
                mm = popup.mm;
                yy = popup.yy;
                // Clearing drops rows computed against the old birth numbers before appear
                // recomputes the labels.
                obbyPhoneno.Clear();
                appear();
            }
            // Any remaining popups are dismissed whether or not the user saved.
            await PopupNavigation.Instance.PopAllAsync();
        }
        void imgHome_Tapped(object sender, EventArgs e)
        {
            // Returns to the previous page on the navigation stack.
            Navigation.PopAsync();
        }
    }
}
