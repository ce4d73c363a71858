/*
 * Shows a lagna chart, a planet-position table and a house-position table for saved birth data. On
 * appearing, setData reads the birth data from app properties, or builds defaults from the current
 * time, but uses it only for the chart title. Chart contents come from static results already held
 * in clsAstroCalc. The chart view follows the ChartStyle setting, and the planet panel's events
 * drive symbol refresh and signification toggling. A North chart's rotate event copies its
 * rotation into both tables.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using birthData.Models;
using birthData.Gen_Classes;
using birthData.AstroClasses;
using System.Net.Http;
using RestSharp;
using birthData.Interfaces;
using Newtonsoft.Json;
namespace birthData.Pages
{
	public partial class kund : ContentPage
	{
		public kund()
		{
			InitializeComponent();
			clsGen.CurrentPage = "kund";
		}
		async Task startindicator()
		{
			activity.IsRunning = true;
			activity.IsEnabled = true;
			activity.IsVisible = true;
			// Awaiting the delay yields to the UI loop, so the indicator can draw before the chart
			// building that follows.
			await Task.Delay(200);
		}
		void stopindicator()
		{
			activity.IsEnabled = false;
			activity.IsVisible = false;
			activity.IsRunning = false;
		}
		clsAstroCalc astro = new clsAstroCalc();
		List<Dictionary<string, string>> ppos;
		clsLanguage lang = new clsLanguage();
		List<List<Dictionary<string, string>>> lst = new List<List<Dictionary<string, string>>>();
		birthdata bd = new birthdata();
		int lblplnetno = 1;
		ContentViews.NorthChart1 chart;
		ContentViews.SouthChart schart;
		bdshort bds = new bdshort();
		string textWhatsapp = String.Empty;
		static double height, widdth;
		ContentViews.PlanetPositions pp;
		ContentViews.HousePositions_sig hp;
		/// <summary>
		/// Set true only after a successful build, so later appearances skip rebuilding; while it
		/// stays false, the page retries on each appearance.
		/// </summary>
		public bool appear;
		private async void ContentPage_Appearing(object sender, EventArgs e)
		{
			if (appear == false)
			{
				setData();
			}
		}
		public async void setData()
		{
			stkPP.Children.Clear();
			gridLagnaChart.Children.Clear();
			await startindicator();
			birthdata bd2 = null;
			// The birth data is kept as a JSON string under the "bd" application property.
			if (clsGen.CheckPropertiesContains("bd") == true)
			{
				bd2 = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());
			}
			// The fallback uses the current local time plus fixed location and zone strings. The
			// transit fields mirror the birth fields.
			if (bd2 == null)
			{
				bd2 = new birthdata();
				var dt = DateTime.Now;
				bd2.Date = dt.Day.ToString();
				bd2.Month = dt.Month.ToString();
				bd2.Year = dt.Year.ToString();
				bd2.Hour = dt.Hour.ToString();
				bd2.Minutes = dt.Minute.ToString();
				bd2.Seconds = dt.Second.ToString();
				bd2.Lattitude = "28.40N";
				bd2.Longitude = "77.13E";
				bd2.TimeZone = "5.30";
				bd2.ayanmasa = clsAppSettings.Ayanamsha;
				bd2.truerahuketu = clsAppSettings.rahuketu;
				bd2.WarTimeHour = "0";
				bd2.WarTimeMin = "0";
				bd2.WartimeSign = "0";
				bd2.TransitDate = dt.Day.ToString();
				bd2.TransitMonth = dt.Month.ToString();
				bd2.TransitYear = dt.Year.ToString();
				bd2.TransitHour = dt.Hour.ToString();
				bd2.TransitMinutes = dt.Minute.ToString();
				bd2.TransitSeconds = dt.Second.ToString();
				bd2.TransitLattitude = "28.40N";
				bd2.TransitLongitude = "77.13E";
				bd2.TransitTimeZone = "5.30";
			}
			var name1 = clsLanguage.getDateofBirthString(bd2.Date, bd2.Month, bd2.Year, bd2.Hour, bd2.Minutes, bd2.Seconds, true);
			var name = clsLanguage.getLanguageString("Lagna Chart") + "  (" + name1 + ")";
			try
			{
				// bd2 is not passed below, so the charts reflect whatever clsAstroCalc last
				// calculated.
				var chartdata = clsAstroCalc.lagnachart;
				ppos = astro.getpp(clsAstroCalc.pp, true);

				// This local bds hides the bdshort field of the same name.
				var bds = astro.getBhavMiddle(clsAstroCalc.ppF2, true);

				if (clsAppSettings.ChartStyle == chartstyle.North)
				{
					// The first row's Rashi plus one gives the starting sign, so "0" becomes 1.
					// Only this style subscribes to rotation. A style matching no branch leaves
					// the grid empty.
					chart = new ContentViews.NorthChart1(chartdata, Convert.ToInt32(chartdata[0]["Rashi"]) + 1, name, false, 0, 0, clsGen.Tooltype.LagnaChartDetailed);
					chart.rotateChart += Chart_rotateChart;
					gridLagnaChart.Children.Add(chart);
				}
				else if (clsAppSettings.ChartStyle == chartstyle.South)
				{
					schart = new ContentViews.SouthChart(chartdata, name, clsGen.Tooltype.LagnaChartDetailed);
					gridLagnaChart.Children.Add(schart);
				}
				else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
				{
					gridLagnaChart.Children.Add(new ContentViews.BanglaChart(chartdata, name, clsGen.Tooltype.LagnaChartDetailed));
				}

				StackLayout stk = new StackLayout();

				// The title appends the ayanamsha enum name with underscores turned into spaces,
				// so a name like A_B reads "A B".
				pp = new ContentViews.PlanetPositions(ppos, clsLanguage.getLanguageString("Planet Positions") + " (" + ((Ayan)clsAppSettings.Ayanamsha).ToString().Replace('_', ' ') + ")", true);
				pp.showsymbols += Pp_showsymbols;
				pp.showSignifications += Pp_showSignifications;
				stkPP.Children.Clear();
				stkPP.Children.Add(pp);
				hp = new ContentViews.HousePositions_sig(bds, ppos, "");
				gridpphouse.Children.Clear();
				gridpphouse.Children.Add(hp);
				appear = true;
			}
			catch (Exception e)
			{
				// Any failure ends in this toast, and the indicator is still stopped below.
				DependencyService.Get<IToastMessage>().Show("Error While Generating Charts");
			}
			stopindicator();
		}

		private void Pp_showSignifications(object sender, EventArgs e)
		{
			// Flips the house panel's flag and redraws only that panel, with no full rebuild.
			hp.showsignifications = !hp.showsignifications;
			hp.showSignifications();
		}

		private void Pp_showsymbols(object sender, EventArgs e)
		{
			// A symbol change rebuilds every panel through setData rather than updating the planet
			// view in place.
			setData();
		}

		private async void Chart_rotateChart(object sender, EventArgs e)
		{
			DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Rotating..");
			await Task.Delay(20);
			// chart is set only in the North branch, which is the only place this handler is
			// attached. Both tables take its rotation and reload so they match the chart's
			// orientation.
			pp.rotate = chart.rotate;
			pp.loadppres(ppos);
			hp.rotate = chart.rotate;
			hp.rotationPosition();
			DependencyService.Get<IActivityIndicator>().HideLoadingPage();
		}
		private void loadBhav(List<Dictionary<string, string>> lst)
		{
		}
		public void ClickShare()
		{
		}



		/// <summary>
		/// With addcolor, str must be a numeric index into plnames and gets that planet's colour;
		/// otherwise str is shown as localized text.
		/// </summary>
		private void setLabel(string str, int row, int col, Grid grid, bool addcolor = false)
		{
			Label lbl = new Label()
			{
				HorizontalTextAlignment = TextAlignment.Center,
				Text = clsLanguage.getLanguageString(str),

			};
			if (addcolor)
			{
				lbl.Text = plnames[Convert.ToInt16(str)];
				lbl.TextColor = clsGen.getPlanetColor(str);
			}
			else
				lbl.Text = clsLanguage.getLanguageString(str);
			Grid.SetRow(lbl, row);
			Grid.SetColumn(lbl, col);
			grid.Children.Add(lbl);
		}
		double[,] centerpoints;

		string[] plnames;

		/// <summary>
		/// Serializes the birth data to JSON and posts it to Horo/getppPage. The query carries the
		/// language and short-name settings as integers, the all-planets flag and blnretnum=true,
		/// and the raw response string is returned.
		/// </summary>
		private string getResult(birthdata bd)
		{
			var js = JsonConvert.SerializeObject(bd);
			var result = clsApi.PostApijson("Horo/getppPage?lang=" + ((int)clsAppSettings.DefaultLanguage).ToString()
				+ "&shortname=" + ((int)clsAppSettings.plShortname).ToString() + "&showuranepplu=" + clsAppSettings.ShowAllPlanets + "&blnretnum=true", js, "http://astro-service.example/");
			return result;
		}
		private void Quickshow_ChangeData(object sender, EventArgs e)
		{
			// A data change reruns the full build.
			setData();
		}

		private void imgHome_Tapped(object sender, EventArgs e)
		{
			// Leaves this page by popping it from the navigation stack.
			Navigation.PopAsync();
		}
	}
}
