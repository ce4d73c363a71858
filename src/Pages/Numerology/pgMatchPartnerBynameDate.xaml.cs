/*
 * Shows the user's name, date of birth and three numbers derived from them, then compares partner
 * names and birth dates typed on the page against those numbers. The profile comes from a stored
 * NumerologyInput object, or else from JSON stored under "bd", or else from fixed defaults. Name
 * checks and date checks each add a row with a tick, a cross or "N" to their own observable list,
 * skipping exact repeats, and the eraser buttons empty those lists. The edit popup replaces the
 * profile and recomputes the derived labels, so later checks use the new values while earlier rows
 * remain.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using birthData.Popups;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Numerology
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgMatchPartnerBynameDate : ContentPage
	{
        /// <summary>
        /// Profile whose name and date parts feed every derived label; it is reassigned from stored
        /// properties in the constructor and updated after the edit popup is saved.
        /// </summary>
        bdshort numero = new bdshort();
        /// <summary>
        /// Both collections are set as list view sources in the constructor, so Add and Clear show
        /// up in the lists at once.
        /// </summary>
        ObservableCollection<clsresult> obbyname = new ObservableCollection<clsresult>();
        ObservableCollection<clsresult> obbyDOB = new ObservableCollection<clsresult>();

        public pgMatchPartnerBynameDate ()
		{
			InitializeComponent ();
            this.BindingContext = this;
            listViewm.ItemsSource = obbyname;
            listViewmbyDOB.ItemsSource = obbyDOB;
            string calculatornm = "";
            Title = clsLanguage.getLanguageString("Partner/Love Match");
            // NumerologyInput takes priority over "bd", and the defaults below apply only when
            // neither key exists.
            if (clsGen.CheckPropertiesContains("NumerologyInput"))
            {
                numero = (bdshort)Application.Current.Properties["NumerologyInput"];
            }
            else if (clsGen.CheckPropertiesContains("bd"))
            {
                var data = Newtonsoft.Json.JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());
                numero.Name = data.Name;
                numero.Date = data.Date;
                numero.Month = data.Month;
                numero.Year = data.Year;
            }
            else
            {
                numero.Name = "Alex Morgan";
                numero.Date = "01";
                numero.Month = "01";
                numero.Year = "2000";
            }
            calculatornm = numero.Name;
            lblName.Text = calculatornm;
            lblDOB.Text = numero.Date + "/" + numero.Month + "/" + numero.Year;
            // The comparison methods read these label texts rather than recomputing them, so the
            // labels must be filled before any match button is used.
            lblvibrationno.Text = clsNumerology.getNameNum(lblName.Text, true, false);
            // The date parts are joined as strings before totalling, e.g. the defaults give
            // "01012000".
            lifepathno.Text = clsNumerology.calNumberTotal(numero.Date + numero.Month + numero.Year).ToString();
            birthno.Text = clsNumerology.calNumberTotal(numero.Date).ToString();
        }

        private void matchbyname_Click(object sender, EventArgs e)
        {
            if(string.IsNullOrEmpty(EntName.Text))
            {
                DependencyService.Get<IToastMessage>().Show("Enter Name First");
                return;
            }

            var namematch = Convert.ToInt32(clsNumerology.getNameNum(EntName.Text, true, false));
            var restxt = getCompatibleRes(namematch);
            // A row counts as a repeat only if name, number and result all match, so the same name
            // is added again if a profile edit changes its result.
            if (!obbyname.Any(x => x.Name == EntName.Text && x.No == namematch.ToString() && x.Result == restxt))
            {
                obbyname.Add(new clsresult { Name = EntName.Text, No = namematch.ToString(), Result = restxt });
            }
           
        }

        private void matchbyDOB_CLick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(EntDD.Text) || string.IsNullOrEmpty(EntMM.Text) || string.IsNullOrEmpty(EntYY.Text))
            {
                DependencyService.Get<IToastMessage>().Show("Enter Correct Date of Birth");
                return;
            }
            if (!clsGen.CheckValidDateTime(EntDD.Text, EntMM.Text, EntYY.Text))
            {
                DependencyService.Get<IToastMessage>().Show("Enter Correct Date of Birth");
                return;
            }

            var searchentry = getDOBres(EntDD.Text, EntMM.Text, EntYY.Text);
            // The key is the typed text as entered, so "1/1/2000" and "01/01/2000" become separate
            // rows.
            if (!obbyDOB.Any(x => x.Name == EntDD.Text + "/" + EntMM.Text + "/" + EntYY.Text && x.No == searchentry[0] && x.Result == searchentry[1] ))
            {
                obbyDOB.Add(new clsresult { Name = EntDD.Text + "/" + EntMM.Text + "/" + EntYY.Text, No = searchentry[0], Result = searchentry[1] });
            }
        }

        private void eraser_Click(object sender, EventArgs e)
        {
            obbyname.Clear();
        }
        private void eraser1_Click(object sender, EventArgs e)
        {
            obbyDOB.Clear();
        }

        /// <summary>
        /// Takes the friendly and unfriendly lists for the partner's name number and looks for the
        /// user's name number in them; friendly is checked first, so it wins if the number is in
        /// both.
        /// </summary>
        private string getCompatibleRes(int no)
        {
            var friends = clsNumerology.getFriendlyNums(no);
            var unfriends = clsNumerology.getUNFriendlyNums(no);

            if (friends.Contains(lblvibrationno.Text))
            {
                return "✔️";
            }
            else if (unfriends.Contains(lblvibrationno.Text))
            {
                return "❌";
            }
            else
            {
                return "N";
            }
        }
        /// <summary>
        /// Returns two strings, index 0 the partner's day total against the user's birth number and
        /// index 1 the full date total against the user's life path number, each as number, space
        /// and symbol, such as "5 ✔️".
        /// </summary>
        private string[] getDOBres(string dd, string mm, string yyyy)
        {
            var bdname = clsNumerology.calNumberTotal(dd+mm+yyyy);
            var bdday = clsNumerology.calNumberTotal(dd);
            var restxtday = checkDOBres(bdday, birthno.Text);
            var restxtname = checkDOBres(bdname, lifepathno.Text);

            string[] res = { null, bdname.ToString() +" "+ restxtname };
            res[0] = bdday.ToString() + " " + restxtday;
            
            return res;
        }

        private void entDate_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty box is left alone so the user can clear and retype.
            if (string.IsNullOrEmpty(e.NewTextValue)) return;
            try
            {
                // Non-numeric text makes the conversion throw and the catch restores the previous
                // text; a value over 31 is put back only when it exceeds two characters, so "45"
                // stays with just the toast.
                if (Convert.ToInt32(e.NewTextValue) > 31)
                {
                    DependencyService.Get<IToastMessage>().Show("Enter Valid Date");
                    if(e.NewTextValue.Length>2)
                    {
                        EntDD.Text = e.OldTextValue;
                    }
                }
                else if(e.NewTextValue.Length == 2)
                {
                    EntDD.Text = e.NewTextValue;
                    // Two valid digits move the cursor on to the month box.
                    EntMM.Focus();
                }
            }
            catch (Exception ex)
            {
                EntDD.Text = e.OldTextValue;
            }
        }
        private void entMonth_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (string.IsNullOrEmpty(e.NewTextValue)) return;
            try
            {
                // A month over 12 shows the toast but stays in the box; two valid digits move
                // focus to the year box.
                if (Convert.ToInt32(e.NewTextValue) > 12)
                {
                    DependencyService.Get<IToastMessage>().Show("Enter Valid Month");
                }
                else if(e.NewTextValue.Length == 2)
                {
                    EntMM.Text = e.NewTextValue;
                    EntYY.Focus();
                }
            }
            catch (Exception ex)
            {
                EntMM.Text = e.OldTextValue;
            }
        }
        private void entYear_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (string.IsNullOrEmpty(e.NewTextValue)) return;
            try
            {
                // Only text longer than twelve characters triggers the toast; the year is not
                // parsed here.
                if (e.NewTextValue.Length > 12)
                {
                    DependencyService.Get<IToastMessage>().Show("Enter Valid Month");
                }
            }
            catch (Exception ex)
            {
                EntYY.Text = e.OldTextValue;
            }
        }
        /// <summary>
        /// Same three-way classification as getCompatibleRes, but checks a given number text
        /// instead of the name label.
        /// </summary>
        private string checkDOBres(int no, string matchno)
        {
            var friends = clsNumerology.getFriendlyNums(no);
            var unfriends = clsNumerology.getUNFriendlyNums(no);

            if (friends.Contains(matchno))
            {
                return "✔️";
            }
            else if (unfriends.Contains(matchno))
            {
                return "❌";
            }
            else
            {
                return "N";
            }
        }

        async private void editBd_CLick(object sender, EventArgs e)
        {
            bdShortInput popup;
            // The popup is filled with the current profile so the user edits the existing values.
            popup = new bdShortInput { appear = false, dd = numero.Date, mm = numero.Month, yy = numero.Year, name = numero.Name };
            await PopupNavigation.Instance.PushAsync(popup, true);
            
            // Any closing result other than "save" leaves the profile and labels unchanged.
            if (await popup.PopupClosedTask != "save") return;
            numero.Name = popup.name; numero.Date = popup.dd; numero.Month = popup.mm; numero.Year = popup.yy;
            lblName.Text = popup.name;
            // The date label takes the popup's own DOB text rather than being rebuilt from the
            // parts.
            lblDOB.Text = popup.DOB;
            lblvibrationno.Text = clsNumerology.getNameNum(lblName.Text, true, false);
            lifepathno.Text = clsNumerology.calNumberTotal(numero.Date + numero.Month + numero.Year).ToString();
            birthno.Text = clsNumerology.calNumberTotal(numero.Date).ToString();
        }
        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // Returns to the previous page on the navigation stack without awaiting the pop.
            Navigation.PopAsync();
        }
    }
}
