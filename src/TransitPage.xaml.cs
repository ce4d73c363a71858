/*
 * On the page's first appearance, this code builds a birth-data record, either from the saved "bd"
 * app property or from the current moment. It posts the record as JSON to a transit endpoint and
 * decodes the nested JSON strings in the reply. It then adds transit charts in the configured
 * chart style and a transit planet-position table. The appear flag lets this work run only once it
 * has fully succeeded. The loading indicator is shown before the work and stopped after it on
 * every appearance.
 */
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.ContentViews;

namespace birthData
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TransitPage : ContentPage
	{
        /// <summary>
        /// Holds the top-level reply, whose values are JSON texts that are each decoded again
        /// separately.
        /// </summary>
        Dictionary<string, string> lst = new Dictionary<string, string>();
        birthdata bd = new birthdata();
        clsAstroCalc astro = new clsAstroCalc();
        bdshort numero = new bdshort();
        clsLanguage lang = new clsLanguage();
        public bool blnopenDirect;
        /// <summary>
        /// Set only after every chart is built, so a failed attempt runs again on the next
        /// appearance.
        /// </summary>
        private bool appear;

        public TransitPage ()
		{
			InitializeComponent ();
            // Runs after InitializeComponent because mainGrid exists only once the XAML is loaded.
            lang.LoadLanguage(mainGrid);
        }

        /// <summary>
        /// Fills grid row a+1 for each entry, leaving row 0 and column 0 free. Substring(0,3)
        /// throws if Rashi, SignLord or SubLord is shorter than three characters.
        /// </summary>
        void loadppres(List<Dictionary<string, string>> lst)
		{
	
			for(int a=0;a<lst.Count;a++)
			{
				Dictionary<string, string> d = lst[a];
				setLabel(d["Rashi"].Substring(0,3),a + 1,1);
				setLabel(d["Degree"],a + 1,2);
				setLabel(d["SignLord"].Substring(0, 3), a + 1, 3,true);
				setLabel(d["Nakshatra"] + "-" + d["Pad"], a + 1, 4);
				setLabel(d["NakshatraLord"], a + 1, 5,true);
				setLabel(d["SubLord"].Substring(0, 3).ToUpper(), a + 1, 6,true);
				setLabel(d["SubSubLord"], a + 1, 7,true);

			}


		}

		public void ClickShare()
		{

		}

		/// <summary>
		/// The colour is looked up from the untranslated text, and the label's placement is set
		/// through Grid's attached row and column properties.
		/// </summary>
		private void setLabel(string str, int row, int col,bool addcolor = false)
		{
			var lbl = new Label { HorizontalTextAlignment = TextAlignment.Center, Text = clsLanguage.getLanguageString(str) };
			if (addcolor)
			{
				lbl.TextColor = clsGen.getPlanetColor(str);
			}

			Grid.SetRow(lbl, row);
			Grid.SetColumn(lbl, col);
		}

		/// <summary>
		/// Serializes the whole record, transit and birth fields alike, and returns the reply body
		/// as a string.
		/// </summary>
		string getResult(birthdata bd)
        {
			string result = JsonConvert.SerializeObject(bd);
			return clsApi.PostApijson("Horo/getTransitPage", result, "http://astro.example/");

        }

		void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {

        }

		public async void startindicator()
		{
			DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
			// The short delay gives the indicator a chance to render before work continues.
			await Task.Delay(100);
		}
		private async void ContentPage_Appearing(object sender, EventArgs e)
        {
			// A single captured timestamp keeps day, hour and second consistent, so a minute
			// cannot roll over between reads.
			DateTime dttransit = DateTime.Now;
			if (!appear)
			{

				DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
				await System.Threading.Tasks.Task.Delay(100);
				birthdata bd = null;
				
				if (clsGen.CheckPropertiesContains("bd"))
				{
					bd = JsonConvert.DeserializeObject<birthdata>(Xamarin.Forms.Application.Current.Properties["bd"].ToString());
					// Only the transit fields are filled in, and the saved birth fields are kept
					// as they are.
					if (string.IsNullOrEmpty(bd.TransitDate))
                    {
						bd.TransitDate = dttransit.Day.ToString();
						bd.TransitMonth = dttransit.Month.ToString();
						bd.TransitYear = dttransit.Year.ToString();
						bd.TransitHour = dttransit.Hour.ToString();
						bd.TransitMinutes = dttransit.Minute.ToString();
						bd.TransitSeconds = dttransit.Second.ToString();
						bd.TransitLattitude = "28.40N";
						bd.TransitLongitude = "77.13E";
						bd.TransitTimeZone = "5.30";
					}
				}
				// With no saved record, the birth and transit moments are both set to now.
				if (bd == null)
				{
					bd = new birthdata();
					bd.Date = dttransit.Day.ToString();
					bd.Month = dttransit.Month.ToString();
					bd.Year = dttransit.Year.ToString();
					bd.Hour = dttransit.Hour.ToString();
					bd.Minutes = dttransit.Minute.ToString();
					bd.Seconds = dttransit.Second.ToString();
					bd.Lattitude = "28.40N";
					bd.Longitude = "77.13E";
					bd.TimeZone = "5.30";
					bd.ayanmasa = clsAppSettings.Ayanamsha;
					bd.truerahuketu = clsAppSettings.rahuketu;
					bd.WarTimeHour = "0";
					bd.WarTimeMin = "0";
					bd.WartimeSign = "0";
					bd.TransitDate = dttransit.Day.ToString();
					bd.TransitMonth = dttransit.Month.ToString();
					bd.TransitYear = dttransit.Year.ToString();
					bd.TransitHour = dttransit.Hour.ToString();
					bd.TransitMinutes = dttransit.Minute.ToString();
					bd.TransitSeconds = dttransit.Second.ToString();
					bd.TransitLattitude = "28.40N";
					bd.TransitLongitude = "77.13E";
					bd.TransitTimeZone = "5.30";
				}
				// Gives the formatted transit moment that appears in the planet table heading.
				string result = clsLanguage.getDateofBirthString(bd.TransitDate, bd.TransitMonth, bd.TransitYear, bd.TransitHour, bd.TransitMinutes, bd.TransitSeconds, false);

				string resultData = getResult(bd);
				try
				{
					// A missing key or malformed nested JSON throws and is caught below.
					lst = JsonConvert.DeserializeObject<Dictionary<string, string>>(resultData);
					List<Dictionary<string, string>> lstlgnatrans = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(lst["TransitLagnaChart"]);
					List<Dictionary<string, string>> lstlgnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(lst["lagnachartdetailed"]);
					double[] d = JsonConvert.DeserializeObject<double[]>(lst["TransitPlanetPostitions"]);
					// Turns the raw array of transit positions into one dictionary per table row.
					List<Dictionary<string, string>> lstpppp = astro.getpp(d, true);

					string strTransit = clsLanguage.getLanguageString("Transit Chart");
					string strtransitonl = clsLanguage.getLanguageString("Transit on Birth Lagna");
					string strtransitpp = clsLanguage.getLanguageString("Transit") + " " + clsLanguage.getLanguageString("Planet Positions") + " (" + result + ")";
					if (clsAppSettings.ChartStyle == chartstyle.North)
					{
						// The birth lagna's rashi comes from the first birth-chart entry and is
						// passed as rashino+1, so rashi 4 gives 5. The plain transit chart instead
						// starts from the first transit entry's rashi plus one.
						int rashino = Convert.ToInt32(lstlgnachart[0]["Rashi"]);
						int indx = lstlgnatrans.IndexOf(lstlgnatrans.FirstOrDefault(X => X["Rashi"] == rashino.ToString()));
						gridTransitonLagna.Children.Add(new NorthChart1(lstlgnatrans, rashino+1, strtransitonl,false,0,0,clsGen.Tooltype.lagnachart, false, false));
						gridTransit.Children.Add(new NorthChart1(lstlgnatrans, Convert.ToInt32(lstlgnatrans[0]["Rashi"]) + 1, strTransit, false,0,0,clsGen.Tooltype.lagnachart, false, false));
					}
					else if (clsAppSettings.ChartStyle == chartstyle.South)
					{
						// South and Bangla charts take no starting rashi, so both grids get the
						// same transit list and differ only in title. Any other style adds no
						// chart but still adds the table.
						gridTransitonLagna.Children.Add(new SouthChart(lstlgnatrans, strtransitonl, clsGen.Tooltype.lagnachart, false));
						gridTransit.Children.Add(new SouthChart(lstlgnatrans, strTransit, clsGen.Tooltype.lagnachart, false));
					}
					else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
					{
						gridTransitonLagna.Children.Add(new BanglaChart(lstlgnatrans, strtransitonl, clsGen.Tooltype.lagnachart));
						gridTransit.Children.Add(new BanglaChart(lstlgnatrans, strTransit, clsGen.Tooltype.lagnachart));
					}

					stkTransitPP.Children.Add(new PlanetPositions(lstpppp, strtransitpp, true));
					appear = true;
				}
				catch (Exception)
				{
					// Any failure shows a toast and leaves appear false.
					DependencyService.Get<IToastMessage>().Show("Error While Generating Charts");
				}
            }
            // Runs on every appearance, including ones where the work is skipped.
            clsGen.stopindicator();
        }

		void imgHome_Tapped(System.Object sender, System.EventArgs e)
        {
			// The pop is not awaited, so this handler returns before the navigation finishes.
			Navigation.PopAsync();
        }
	}
}
