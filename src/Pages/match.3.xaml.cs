/*
 * Shows and edits the birth details of a user and a partner for matching, and keeps them in
 * Application.Current.Properties between pages. On appearing, CallGetDetail fills the controls
 * from the JSON dictionary under "bdDictionaryMM", so that key must already be set.
 * btnNext_Clicked writes the controls back to that dictionary and also builds a typed
 * clsBirthdataMM record, serialized under "bdMM", before it pushes the result pages.
 * btnSave_Tapped builds the same record straight from the controls and opens savebd as a popup.
 * The place search fills in coordinates and a timezone label, and ParseTimezone later reads the
 * offset back out of that label.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.DateTimePicker;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using birthData.Models;
using birthData.Gen_Classes;
using RestSharp;
using RestSharp.Extensions;

using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Forms.Maps;
using Rg.Plugins.Popup.Services;

namespace birthData.Pages
{	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class match : ContentPage
	{

		public match ()
		{
			InitializeComponent ();

		}

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so returning to this page reloads the controls from the
            // stored dictionary and drops any edits that were never written back.
            CallGetDetail();
            
        }

        private  void CallGetDetail()
        {
            // The empty dictionary is replaced on the next line; the stored JSON is the only
            // source of the values.
            Dictionary<string, Object> bmDictionary = new Dictionary<string, Object>();
            // The indexer throws if "bdDictionaryMM" is absent, and each lookup below throws if
            // its key is missing from the stored JSON.
            bmDictionary = JsonConvert.DeserializeObject<Dictionary<string, Object>>(Application.Current.Properties["bdDictionaryMM"].ToString());
            
            EntMName.Text = bmDictionary["user_name"].ToString();
            EntFName.Text = bmDictionary["user_partner_name"].ToString();
            entLattMale.Text = bmDictionary["user_latitude"].ToString();
            entLongMale.Text = bmDictionary["user_longitude"].ToString();

            entLattFemale.Text = bmDictionary["user_partner_latitude"].ToString();
            entLongFemale.Text = bmDictionary["user_partner_longitude"].ToString();

                        
            // A gender value other than "MALE" or "FEMALE" leaves both radio buttons of that pair
            // unchecked.
            rbtnMale1.IsChecked = bmDictionary["user_gender"].ToString() == "MALE";
            rbtnFemale1.IsChecked = bmDictionary["user_gender"].ToString() == "FEMALE";
            rbtnMale2.IsChecked = bmDictionary["user_partner_gender"].ToString() == "MALE";
            rbtnFemale2.IsChecked = bmDictionary["user_partner_gender"].ToString() == "FEMALE";
            // Day, month and year go onto the picker buttons as text, so the month here is
            // whatever text was saved, such as "Mar".
            btnDateMale.Text = bmDictionary["user_day"].ToString();
            btnMonthMale.Text = bmDictionary["user_month"].ToString();
            btnyearMale.Text = bmDictionary["user_year"].ToString();
            
            btnDateFemale.Text = bmDictionary["user_partner_day"].ToString();
            btnMonthFemale.Text = bmDictionary["user_partner_month"].ToString();
            btnyearFemale.Text = bmDictionary["user_partner_year"].ToString();
            Mtime.Format = "h:mm:ss tt";
            // Times are stored by TimeSpan.ToString, for example "14:30:00", which TimeSpan.Parse
            // reads back.
            Mtime.Time = TimeSpan.Parse(bmDictionary["user_time"].ToString());            
            Ftime.Format = "h:mm:ss tt";
            Ftime.Time = TimeSpan.Parse(bmDictionary["user_partner_time"].ToString());
            EntMPlace.Text = bmDictionary["user_place"].ToString();
            EntFPlace.Text = bmDictionary["user_partner_place"].ToString();
            entTimezoneMale.Text = bmDictionary["user_timezone"].ToString();
            entTimezoneFemale.Text = bmDictionary["user_partner_timezone"].ToString();

            // Joins the three button texts with hyphens, for example "5-Mar-1990", so the popup
            // date view opens on the loaded date.
            dateviewMale.setDate(Convert.ToDateTime(btnDateMale.Text.Trim() + "-" + btnMonthMale.Text.Trim() + "-" + btnyearMale.Text.Trim()));
            dateviewFemale.setDate(Convert.ToDateTime(btnDateFemale.Text.Trim() + "-" + btnMonthFemale.Text.Trim() + "-" + btnyearFemale.Text.Trim()));
        }

        /// <summary>
        /// Only the user's gender is checked through rbtnMale1: when it is unchecked, the value is
        /// stored as "FEMALE".
        /// </summary>
        async void btnNext_Clicked(object sender, EventArgs e)
        {


            Dictionary<string, Object> bmDictionary = new Dictionary<string, Object>();
            // Starts from the stored dictionary so that keys this page does not edit keep their
            // values when it is written back.
            bmDictionary = JsonConvert.DeserializeObject<Dictionary<string, Object>>(Application.Current.Properties["bdDictionaryMM"].ToString());
            bmDictionary["user_name"] = EntMName.Text;
            bmDictionary["user_partner_name"] = EntFName.Text;
            bmDictionary["user_latitude"] = entLattMale.Text;
            bmDictionary["user_longitude"] = entLongMale.Text;
            bmDictionary["user_partner_latitude"] = entLattFemale.Text;
            bmDictionary["user_partner_longitude"] = entLongFemale.Text;
            bmDictionary["user_gender"] = rbtnMale1.IsChecked ? "MALE" : "FEMALE";
            bmDictionary["user_partner_gender"] = rbtnMale2.IsChecked ? "MALE" : "FEMALE";
            bmDictionary["user_day"] = btnDateMale.Text;
            bmDictionary["user_month"] = btnMonthMale.Text;
            bmDictionary["user_year"] = btnyearMale.Text;
            bmDictionary["user_partner_day"] = btnDateFemale.Text;
            bmDictionary["user_partner_month"] = btnMonthFemale.Text;
            bmDictionary["user_partner_year"] = btnyearFemale.Text;
            // Same "hh:mm:ss" form that CallGetDetail parses, so the time survives the round trip.
            bmDictionary["user_time"] = Mtime.Time.ToString();
            bmDictionary["user_partner_time"] = Ftime.Time.ToString();
            bmDictionary["user_place"] = EntMPlace.Text;
            bmDictionary["user_partner_place"] = EntFPlace.Text;
                        
            bmDictionary["user_timezone"] = entTimezoneMale.Text;
            bmDictionary["user_partner_timezone"] = entTimezoneFemale.Text;
            // Maps the month text to 1–11 for "Jan" to "Nov"; any other text, including "Dec",
            // gives 12.
            bmDictionary["user_month_ymd"] = btnMonthMale.Text == "Jan" ? 1 : btnMonthMale.Text == "Feb" ? 2 : btnMonthMale.Text == "Mar" ? 3 : btnMonthMale.Text == "Apr" ? 4 :
                btnMonthMale.Text == "May" ? 5 : btnMonthMale.Text == "Jun" ? 6 : btnMonthMale.Text == "Jul" ? 7 : btnMonthMale.Text == "Aug" ? 8 :
                btnMonthMale.Text == "Sep" ? 9 : btnMonthMale.Text == "Oct" ? 10 : btnMonthMale.Text == "Nov" ? 11 : 12;


            bmDictionary["user_partner_month_ymd"] = btnMonthFemale.Text == "Jan" ? 1 : btnMonthFemale.Text == "Feb" ? 2 : btnMonthFemale.Text == "Mar" ? 3 : btnMonthFemale.Text == "Apr" ? 4 :
                btnMonthFemale.Text == "May" ? 5 : btnMonthFemale.Text == "Jun" ? 6 : btnMonthFemale.Text == "Jul" ? 7 : btnMonthFemale.Text == "Aug" ? 8 :
                btnMonthFemale.Text == "Sep" ? 9 : btnMonthFemale.Text == "Oct" ? 10 : btnMonthFemale.Text == "Nov" ? 11 : 12;

            // Saves the edited dictionary back under the same key and shares it through
            // clsGen.DictData.
            Application.Current.Properties["bdDictionaryMM"] = JsonConvert.SerializeObject(bmDictionary);
            clsGen.DictData = bmDictionary;

            clsBirthdataMM bd = new clsBirthdataMM();

            // int.Parse and float.Parse below throw on empty or non-numeric control text.
            bd.user_day = int.Parse(bmDictionary["user_day"].ToString());
            // Both user_month and user_month_ymd get the number from the mapping above, not the
            // month text kept in the dictionary.
            bd.user_month = int.Parse(bmDictionary["user_month_ymd"].ToString());
            bd.user_month_ymd = int.Parse(bmDictionary["user_month_ymd"].ToString());
            bd.user_year = int.Parse(bmDictionary["user_year"].ToString());

            bd.user_partner_day = int.Parse(bmDictionary["user_partner_day"].ToString());
            bd.user_partner_month = int.Parse(bmDictionary["user_partner_month_ymd"].ToString());
            bd.user_partner_month_ymd = int.Parse(bmDictionary["user_partner_month_ymd"].ToString());
            bd.user_partner_year = int.Parse(bmDictionary["user_partner_year"].ToString());

            bd.user_time = bmDictionary["user_time"].ToString();
            bd.user_partner_time = bmDictionary["user_partner_time"].ToString();
            bd.user_gender = bmDictionary["user_gender"].ToString();
            bd.user_partner_gender = bmDictionary["user_partner_gender"].ToString();
            // The ayanamsa is fixed at 1 here and in btnSave_Tapped.
            bd.user_ayanamsa = 1;
            bd.user_latitude = float.Parse(bmDictionary["user_latitude"].ToString());
            bd.user_longitude = float.Parse(bmDictionary["user_longitude"].ToString());
            bd.user_partner_latitude = float.Parse(bmDictionary["user_partner_latitude"].ToString());
            bd.user_partner_longitude = float.Parse(bmDictionary["user_partner_longitude"].ToString());
            bd.user_name = bmDictionary["user_name"].ToString();
            bd.user_partner_name = bmDictionary["user_partner_name"].ToString();
            bd.user_place = bmDictionary["user_place"].ToString();
            bd.user_partner_place = bmDictionary["user_partner_place"].ToString();
            // Timezone entries hold labels such as "Chennai - UTC5.5 - IST", so only the numeric
            // offset is kept.
            bd.user_timezone = ParseTimezone(bmDictionary["user_timezone"].ToString());
            bd.user_partner_timezone = ParseTimezone(bmDictionary["user_partner_timezone"].ToString());
            // matchCompatible deserializes this "bdMM" entry and posts it.
            Application.Current.Properties["bdMM"] = JsonConvert.SerializeObject(bd);
            // MatchView is not awaited, so its push of matchMMFive is started before matchResult
            // is pushed on the next line.
            MatchView();
            await Navigation.PushAsync(new matchResult());
        }






        async void btnNew_Tapped(object sender, EventArgs e)
        {
            // Asks for confirmation; a "Yes" answer runs the empty block below.
            var answear = await DisplayAlert("Alert", "Are you sure wish to Unload data?", "Yes", "No");

            if (answear == true)
            {
            }
        }

        async void btnOpen_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new savebd());
        }

        async void btnSave_Tapped(object sender, EventArgs e)
        {
            // Builds the record from the controls instead of the stored dictionary, so unsaved
            // edits are included.
            clsBirthdataMM bdMM = new clsBirthdataMM();

            bdMM.user_day = int.Parse(btnDateMale.Text);
            // Any month text other than "Jan" to "Nov" maps to 12.
            bdMM.user_month = btnMonthMale.Text == "Jan" ? 1 : btnMonthMale.Text == "Feb" ? 2 : btnMonthMale.Text == "Mar" ? 3 : btnMonthMale.Text == "Apr" ? 4 : btnMonthMale.Text == "May" ? 5 : btnMonthMale.Text == "Jun" ? 6 : btnMonthMale.Text == "Jul" ? 7 : btnMonthMale.Text == "Aug" ? 8 : btnMonthMale.Text == "Sep" ? 9 : btnMonthMale.Text == "Oct" ? 10 : btnMonthMale.Text == "Nov" ? 11 : 12;
            bdMM.user_year = int.Parse(btnyearMale.Text);

            bdMM.user_partner_day = int.Parse(btnDateFemale.Text);
            bdMM.user_partner_month = btnMonthFemale.Text == "Jan" ? 1 : btnMonthFemale.Text == "Feb" ? 2 : btnMonthFemale.Text == "Mar" ? 3 : btnMonthFemale.Text == "Apr" ? 4 : btnMonthFemale.Text == "May" ? 5 : btnMonthFemale.Text == "Jun" ? 6 : btnMonthFemale.Text == "Jul" ? 7 : btnMonthFemale.Text == "Aug" ? 8 : btnMonthFemale.Text == "Sep" ? 9 : btnMonthFemale.Text == "Oct" ? 10 : btnMonthFemale.Text == "Nov" ? 11 : 12;
            bdMM.user_partner_year = int.Parse(btnyearFemale.Text);

            bdMM.user_time = Mtime.Time.ToString();
            bdMM.user_partner_time = Ftime.Time.ToString();

            var index = entTimezoneMale.Text.IndexOf("GMT");


            bdMM.user_timezone = ParseTimezone(entTimezoneMale.Text);
            bdMM.user_partner_timezone = ParseTimezone(entTimezoneFemale.Text);
            // Gender values written here are "MALE" or "Female".
            bdMM.user_gender = rbtnMale1.IsChecked == true ? "MALE" : "Female";
            bdMM.user_partner_gender = rbtnMale2.IsChecked == true ? "MALE" : "Female";
            bdMM.user_ayanamsa = 1;
            bdMM.user_latitude = float.Parse(entLattMale.Text);
            bdMM.user_longitude = float.Parse(entLongMale.Text);
            bdMM.user_partner_latitude = float.Parse(entLattFemale.Text);
            bdMM.user_partner_longitude = float.Parse(entLongFemale.Text);
            bdMM.user_name = EntMName.Text.Trim();
            bdMM.user_partner_name = EntFName.Text.Trim();
            bdMM.user_place = EntMPlace.Text.Trim();
            bdMM.user_partner_place = EntFPlace.Text.Trim();
            bdMM.user_partner_timezone = ParseTimezone(entTimezoneFemale.Text);
            bdMM.user_timezone = ParseTimezone(entTimezoneMale.Text);
            // The *_month_ymd fields copy the numeric months, matching what btnNext_Clicked
            // stores.
            bdMM.user_partner_month_ymd = bdMM.user_partner_month;
            bdMM.user_month_ymd = bdMM.user_month;
            // Overwrites the same "bdMM" entry that btnNext_Clicked writes.
            Application.Current.Properties["bdMM"] = JsonConvert.SerializeObject(bdMM);

            savebd matchingfile2 = new savebd();
            // Sets the Matching flag on savebd before it opens as a popup.
            matchingfile2.Matching = true;
            await PopupNavigation.PushAsync(matchingfile2, true);
        }


        /// <summary>
        /// The picker views are declared in XAML; each date, month and year button adds its view to
        /// mainGrid so that it shows over the page.
        /// </summary>
        void btnDateMale_Clicked(System.Object sender, System.EventArgs e)
        {
            mainGrid.Children.Add(dateviewMale);
        }

        void btnyearMale_Clicked(System.Object sender, System.EventArgs e)
        {
            mainGrid.Children.Add(yearviewMale);
        }

        void btnMonthMale_Clicked(System.Object sender, System.EventArgs e)
        {
            mainGrid.Children.Add(MonthviewMale);
        }

        void btnDateFemale_Clicked(System.Object sender, System.EventArgs e)
        {
            mainGrid.Children.Add(dateviewFemale);
        }

        void btnyearFemale_Clicked(System.Object sender, System.EventArgs e)
        {
            mainGrid.Children.Add(yearviewFemale);
        }

        void btnMonthFemale_Clicked(System.Object sender, System.EventArgs e)
        {
            mainGrid.Children.Add(MonthviewFemale);
        }

        /// <summary>
        /// Requires the user's place, and the partner's place is looked up after it with an empty
        /// query when it is null. Any exception in either lookup goes to the alert in the catch
        /// block.
        /// </summary>
        async void  btnSearchPlaceMaleFemale_Clicked(System.Object sender, System.EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(EntMPlace.Text))
            {
                await DisplayAlert("Sankranthi", "Please Enter Place..!", "ok");
                return;
            }
            try
            {


                // Sends the place as an escaped query string through clsApi.callApi.
                var request = new RestRequest($"locationInfo.php?format=json&q=" + Uri.EscapeDataString(EntMPlace.Text), Method.GET);
                var content = clsApi.callApi(request);

                   // The response is a JSON array. The first element's "geoplugin_request" object
                   // is serialized and parsed again so that its values come back as strings.
                   var addressComponents = JsonConvert.DeserializeObject<Dictionary<string, string>>((JsonConvert.SerializeObject(JsonConvert.DeserializeObject<Dictionary<string, object>[]>(content.Content)[0]["geoplugin_request"])));
                   entLattMale.Text = addressComponents["geoplugin_latitude"];
                   entLongMale.Text = addressComponents["geoplugin_longitude"];
                   // Builds the "place - UTC<offset>" label that ParseTimezone reads back, for
                   // example "Chennai - UTC5.5".
                   entTimezoneMale.Text = addressComponents["geoplugin_place"] + " - UTC" + addressComponents["geoplugin_timezone"];
                   // Convert.ToInt64 needs a whole-number offset. The birth date and time are
                   // passed so that the zone data can be looked up for that moment.
                   clsTimezone timeZoneModel = Gen_Method.GetLocationTimeZonedDST(Convert.ToInt64(addressComponents["geoplugin_timezone"]), int.Parse(btnyearMale.Text), MonthNumber(btnMonthMale.Text), int.Parse(btnDateMale.Text), Mtime.Time);
                    if (timeZoneModel != null)
                    {
                    // Adds the abbreviation as a third " - " part, which ParseTimezone cuts off.
                    entTimezoneMale.Text = entTimezoneMale.Text + " - " + timeZoneModel.abbreviation;
                    }
                    else
                    {
                    entTimezoneMale.Text = entTimezoneMale.Text + " - Standard Time";
                    }

                // Same lookup and label steps as above, for the partner's place and birth date.
                var requestFemale = new RestRequest($"locationInfo.php?format=json&q=" + Uri.EscapeDataString(EntFPlace.Text ?? ""), Method.GET);
                var contentFemale = clsApi.callApi(requestFemale);

                   var addressComponentsFemale = JsonConvert.DeserializeObject<Dictionary<string, string>>((JsonConvert.SerializeObject(JsonConvert.DeserializeObject<Dictionary<string, object>[]>(contentFemale.Content)[0]["geoplugin_request"])));
                entLattFemale.Text = addressComponentsFemale["geoplugin_latitude"];
                entLongFemale.Text = addressComponentsFemale["geoplugin_longitude"];
                entTimezoneFemale.Text = addressComponentsFemale["geoplugin_place"] + " - UTC" + addressComponentsFemale["geoplugin_timezone"];
                clsTimezone timeZoneModelFemale = Gen_Method.GetLocationTimeZonedDST(Convert.ToInt64(addressComponentsFemale["geoplugin_timezone"]), int.Parse(btnyearFemale.Text), MonthNumber(btnMonthFemale.Text), int.Parse(btnDateFemale.Text), Ftime.Time);
                if (timeZoneModelFemale != null)
                {
                    entTimezoneFemale.Text = entTimezoneFemale.Text + " - " + timeZoneModelFemale.abbreviation;
                }
                else
                {
                    entTimezoneFemale.Text = entTimezoneFemale.Text + " - Standard Time";
                }
            }
            catch(Exception ex)
            {

                // Shows the exception's stack trace in the alert.
                await  DisplayAlert("Alert", " ::Error:: " + ex.StackTrace + "", "OK");
            }

        }

        async void MatchView()
        {
            
            await Navigation.PushAsync(new matchMMFive());
        }


        /// <summary>
        /// Index + 1 in this array gives the month number used by MonthNumber.
        /// </summary>
        private static readonly string[] monthNames = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };

        /// <summary>
        /// Takes either a number or a short month name. "7" gives 7, "Mar" gives 3, and an unknown
        /// name gives 0 because IndexOf returns -1.
        /// </summary>
        private static int MonthNumber(string text)
        {
            int month;
            if (int.TryParse(text, out month)) return month;
            return Array.IndexOf(monthNames, text.Trim()) + 1;
        }

        /// <summary>
        /// Gets the numeric UTC offset from a timezone label. "Chennai - UTC5.5 - IST" gives 5.5,
        /// "GMT+5.5" gives 5.5, and plain "5.5" is parsed as it is. float.Parse throws if no number
        /// remains.
        /// </summary>
        private static float ParseTimezone(string text)
        {
            int start = text.IndexOf(" - UTC");
            // 6 is the length of " - UTC", and 3 is the length of "GMT", so start points at the
            // first character of the offset.
            if (start >= 0) start += 6;
            else if ((start = text.IndexOf("GMT")) >= 0) start += 3;
            else return float.Parse(text);
            var rest = text.Substring(start);
            // Everything from the next " - " on, such as the zone abbreviation, is cut off before
            // parsing.
            var end = rest.IndexOf(" - ");
            return float.Parse(end >= 0 ? rest.Substring(0, end) : rest);
        }

        void matching_BindingContextChanged(object sender, System.EventArgs e)
        {

        }
    }
}
