/*
 * Shows a health numerology prediction on a page and loads it at most once per successful
 * appearance. OnAppearing stops with an alert when clsGen reports no connection, then marks the
 * page as shown and calls appearPage or appearMatchPage, depending on which constructor built it.
 * appearPage reads the "Prediction" JSON from application properties, regenerates it through
 * clsNumerology when that read fails, and lists the entries whose id contains "health".
 */
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Numerology
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgHealth : ContentPage
	{
		/// <summary>
		/// Built from both labels on each access, with a period appended to the first.
		/// </summary>
		public string[] text { get { return new string[] { lbltext.Text + ".", lbltext2.Text }; } }
		bool appear = false;
		bool openfromMatch = false;
		public pgHealth ()
		{
			InitializeComponent ();
		}
		public pgHealth(bool matchbyname)
		{
			InitializeComponent();
			// The argument's value is ignored, so any call of this constructor selects match mode.
			openfromMatch = true;
		}
		protected override void OnAppearing()
		{
			if (appear==false)
			{
				if (clsGen.NetConnected==false)
				{
					DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok");
					return;
				}
				
			
				appear = true;
			if (openfromMatch==false)
				appearPage();
				else
					appearMatchPage();
			}
		}
		void appearMatchPage()
		{
			var prediction = Application.Current.Properties["Prediction"].ToString();
				try { lblh.Text = ""; lblh2.Text = ""; } catch (Exception ex)
			{

			}

		}
		public void appearPage()
		{
			string prediction = "";
			try { prediction = Application.Current.Properties["Prediction"].ToString(); }
			catch(Exception ex)
			{
				clsNumerology.getnumPRedictionres();
			     prediction = Application.Current.Properties["Prediction"].ToString();
			}
			try {
				lblh.Text = clsLanguage.getLanguageString("Health");
				var obj = (bdshort)Application.Current.Properties["NumerologyInput"];
				var list = JsonConvert.DeserializeObject<List<clsnumprediction>>(prediction).Where(x=>x.id.Contains("health")).ToList();
                // The label is cleared first so that a reload replaces the earlier text; each
                // matching prediction then adds its own line.
                lbltext.Text = "";
                list.ForEach(x => { lbltext.Text += x.prediction + "\n"; });
            }
			catch(Exception ex)
			{
				// Resetting the flag lets the next OnAppearing try the load again.
				appear = false;
				DisplayAlert(clsGen.appname, "Unable to load health prediction", "Ok");
			   
			}
		}
	}
}
