/*
 * Shows a Xamarin page that checks house numbers against a person's birth numbers. The constructor
 * takes birth data from the saved "NumerologyInput" property, else from the JSON "bd" property,
 * else a sample, and copies it into the name/dd/mm/yy fields. appear resets the list and
 * recomputes the life path and birth number labels. Each house-number click reduces the entry and
 * rates it against those two label values, adding a row. Saving the edit popup replaces the fields
 * and calls appear again, which empties the list.
 */
using birthData;
using birthData.Gen_Classes;
using birthData.Models;
using birthData.Popups;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TELDANIA.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgHouse : ContentPage
    {
        /// <summary>
        /// Current birth data; the ratings read the label texts that appear derives from these.
        /// </summary>
        string name, dd, mm, yy;
        public pgHouse()
        {
            InitializeComponent();
            // appear swaps in a new collection on every OnAppearing, so this binding is soon
            // replaced.
            listViewmbyHouse.ItemsSource = obbyHouseNo;
            BindingContext = this;
            if (clsGen.CheckPropertiesContains("NumerologyInput"))
            {
                numero = (bdshort)App.Current.Properties["NumerologyInput"];
            }
            else if (clsGen.CheckPropertiesContains("bd"))
            {
                var b = Newtonsoft.Json.JsonConvert.DeserializeObject<birthdata>(App.Current.Properties["bd"].ToString());
                // The numero field initializer runs before this body, so numero is not null here.
                numero.Name = b.Name;
                numero.Date = b.Date;
                numero.Month = b.Month;
                numero.Year = b.Year;
            }
            else
            {
                numero.Name = "Jane Sample";
                numero.Date = "01";
                numero.Month = "01";
                numero.Year = "2000";
            }
            name = numero.Name;
            dd = numero.Date;
            mm = numero.Month;
            yy = numero.Year;
            lblName.Text = name;
            lblDOB.Text = numero.Date + "/" + numero.Month + "/" + numero.Year;
        }

        protected override void OnAppearing()
        {
            appear();
        }
        ObservableCollection<clsresult> obbyHouseNo = new ObservableCollection<clsresult>();
        bdshort numero = new bdshort();
        void appear()
        {
            // A fresh collection drops every existing row, both on returning to the page and after
            // a saved edit.
            obbyHouseNo = new ObservableCollection<clsresult>();

            listViewmbyHouse.ItemsSource = obbyHouseNo;

            // The life path uses the joined digits, e.g. "01"+"01"+"2000" gives "01012000".
            lblLifepathno.Text = clsNumerology.calNumberTotal(dd + mm + yy).ToString();
            lblBNo.Text = clsNumerology.calNumberTotal(dd).ToString();
        }
        string[] getCompatibleRes(int no)
        {
            // Index 0 is rated against the life path and index 1 against the birth number.
            return new string[]{
                no.ToString() + " "+ checkDOBres(no,lblLifepathno.Text),
            no.ToString() + " "+ checkDOBres(no,lblBNo.Text), };
        }
        string checkDOBres(int no, string matchno)
        {
            var friendlynos = clsNumerology.getFriendlyNums(no);
            var unfriendlynos = clsNumerology.getUNFriendlyNums(no);
            // The friendly list is checked first, so a number on both lists counts as friendly;
            // "N" means it is on neither.
            if (friendlynos.Contains(matchno))
            {
                return "✔\uFE0F";
            }
            else if (unfriendlynos.Contains(matchno))
            {
                return "❌";
            }
            else
            {
                return "N";
            }
        }
        private void houseno_Click(object sender, EventArgs e)
        {
            var houseno = enthouseno.Text;
            var no = clsNumerology.calNumberTotal(houseno);
            var res = getCompatibleRes(no);
            // A row is skipped only when all four values match, so entering the same house twice
            // adds it once.
            if (!obbyHouseNo.Any(x => x.Name == houseno && x.No == no.ToString() && x.Result == res[0] && x.Result1 == res[1]))
                obbyHouseNo.Add(new clsresult()
                {
                    Name = houseno,
                    No = no.ToString(),
                    Result = res[0],
                    Result1 = res[1],
                });
        }
        private async void editBd_CLick(object sender, EventArgs e)
        {
            var popup = new bdShortInput() { dd = dd, mm = mm, yy = yy, name = name, appear = false };
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup);
            var res = await popup.PopupClosedTask;
            // Any result other than "save" leaves the birth data unchanged.
            if (res == "save")
            {
                name = popup.name;
                var dob = popup.DOB;
                lblName.Text = popup.name;
                lblDOB.Text = popup.dd + "/" + popup.mm + "/" + popup.yy; dd = popup.dd; mm = popup.mm; yy = popup.yy;
                appear();
            }
            await PopupNavigation.Instance.PopAllAsync();
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void eraser1_Click(object sender, EventArgs e)
        {
            // Clears the bound collection in place, so the list stays bound to it.
            obbyHouseNo.Clear();
        }
    }
}
