/*
 * Checks a vehicle number against a person's birth details using numerology. The constructor takes
 * the person from the "NumerologyInput" app property, else from the JSON "bd" property, else a
 * fixed sample, and shows the life path and birth numbers. Each button press reduces the entered
 * car number and compares its total with those two label values, adding a result row. Saving new
 * birth details in a popup updates the fields and calls appear(), which recomputes the labels and
 * starts an empty result list.
 */
using birthData.Gen_Classes;
using birthData.Models;
using birthData.Popups;
using Newtonsoft.Json;
using RestSharp;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Supremes;
using Supremes.Nodes;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace TELDANIA.Pages.Numerology
{   
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgMatchVehicle : ContentPage
    {
        /// <summary>
        /// Current birth details; appear() recomputes the labels from dd, mm and yy.
        /// </summary>
        string name, dd, mm, yy;

        /// <summary>
        /// Rows bound to listViewmbycarno; appear() replaces this collection, so ItemsSource is
        /// reassigned each time.
        /// </summary>
        ObservableCollection<clsresult> obbycarNo = new ObservableCollection<clsresult>();


        bdshort numero = new bdshort();

        public pgMatchVehicle()
        {
            InitializeComponent();
            this.BindingContext = this;

            string n = "";
            if (clsGen.CheckPropertiesContains("NumerologyInput"))
            {
                numero = (bdshort)Application.Current.Properties["NumerologyInput"];
            }
            else if (clsGen.CheckPropertiesContains("bd"))
            {
                birthdata bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());
                numero.Name = bd.Name;
                numero.Date = bd.Date;
                numero.Month = bd.Month;
                numero.Year = bd.Year;
            }
            else
            {
                numero.Name = "Sample User";
                numero.Date = "01";
                numero.Month = "01";
                numero.Year = "2000";
            }
            n = numero.Name;
            name = n;
            dd = numero.Date;
            mm = numero.Month;
            yy = numero.Year;

            lblName.Text = n;
            lblDOB.Text = numero.Date + "/" + numero.Month + "/" + numero.Year;

            // The life path number totals the concatenated date text, e.g. "01" + "01" + "2000"
            // gives calNumberTotal("01012000"); the birth number uses the day alone.
            lblLifepathno.Text = clsNumerology.calNumberTotal(numero.Date + numero.Month + numero.Year).ToString();
            lblBNo.Text = clsNumerology.calNumberTotal(numero.Date).ToString();
            listViewmbycarno.ItemsSource = obbycarNo;
        }

        protected override void OnAppearing()
        {
            appear();
        }

        private void appear()
        {
            // Rows from earlier checks are dropped whenever the page appears or birth data is
            // saved.
            obbycarNo = new ObservableCollection<clsresult>();
            listViewmbycarno.ItemsSource = obbycarNo;

            lblLifepathno.Text = clsNumerology.calNumberTotal(dd + mm + yy).ToString();
            lblBNo.Text = clsNumerology.calNumberTotal(dd).ToString();
        }

        string[] getCompatibleRes(int no)
        {
            // Element 0 compares against the life path number and element 1 against the birth
            // number, both read back from label text, so the labels must be filled first.
            return new string[]
            {
                no.ToString() + " " + checkDOBres(no,lblLifepathno.Text),
                no.ToString() + " " + checkDOBres(no,lblBNo.Text)
            };
        }

        string checkDOBres(int no, string matchno)
        {
            string friendlyRes = clsNumerology.getFriendlyNums(no);
            string unFriendlyRes = clsNumerology.getUNFriendlyNums(no);
            // A substring test on the returned text; friendly wins when a number is in both lists,
            // and "N" means neither list has it.
            if (friendlyRes.Contains(matchno))
                return "✔\uFE0F"; 
            else if (unFriendlyRes.Contains(matchno))
                return "❌";
            else
                return "N";
        }

        private void carno_Clicked(object sender, EventArgs e)
        {
            var carno = entcarno.Text;
            int no = clsNumerology.calNumberTotal(carno);
            string[] res = getCompatibleRes(no);

            // Skips a row only when the text, total and both results all match an existing row.
            if (!obbycarNo.Any(x => x.Name == carno && x.No == no.ToString() && x.Result == res[0] && x.Result1 == res[1]))
                obbycarNo.Add(new clsresult { Name = carno, No = no.ToString(), Result = res[0], Result1 = res[1] });
        }        

        private async void editBd_CLick(object sender, EventArgs e)
        {
            bdShortInput popup = new bdShortInput (){ dd = dd, mm = mm, yy = yy, name = name, appear = false };
            await PopupNavigation.Instance.PushAsync(popup);

            // Only a "save" result applies the popup's values; any other result leaves the page
            // unchanged.
            string result = await popup.PopupClosedTask;
            if (result == "save")
            {
                name = popup.name;
                var dob = popup.DOB;

                lblName.Text = popup.name;
                lblDOB.Text = popup.dd + "/" + popup.mm + "/" + popup.yy;

                dd = popup.dd;
                mm = popup.mm;
                yy = popup.yy;

                appear();

            }
            // Closes every open popup whatever the result.
            await PopupNavigation.Instance.PopAllAsync();
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void eraser1_Click(object sender, EventArgs e)
        {
            // Clears the bound collection in place, so the list empties without rebinding.
            obbycarNo.Clear();
        }
    }
}
