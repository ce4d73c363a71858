/*
 * Lets the user set a header and a footer, each an on/off flag with three text lines, and saves
 * them as one JSON string dictionary under the "HeaderFooter" preference, which each later
 * appearance loads back into the controls.
 */
using birthData.Gen_Classes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace birthData_Lordenex.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgHeaderFooterStng : ContentPage
	{
		public pgHeaderFooterStng()
		{
			InitializeComponent();
			clsGen.CurrentPage = nameof(pgHeaderFooterStng);
		}
		protected override void OnAppearing()
		{
			// Before the first save there is nothing stored, so the controls keep their XAML
			// defaults.
			if(Preferences.ContainsKey("HeaderFooter") == true)
			{
				Dictionary<string, string> dct = JsonConvert.DeserializeObject<Dictionary<string, string>>(Preferences.Get("HeaderFooter", ""));
				// The flags were stored with bool.ToString() as "True" or "False", which
				// Convert.ToBoolean parses back.
				cbHeader.IsChecked = Convert.ToBoolean(dct["header"]);
				entryHLine1.Text = dct["hLine1"];
				entryHLine2.Text = dct["hLine2"];
				entryHLine3.Text = dct["hLine3"];
				cbFooter.IsChecked = Convert.ToBoolean(dct["footer"]);
				entryFLine1.Text = dct["fLine1"];
				entryFLine2.Text = dct["fLine2"];
				entryFLine3.Text = dct["fLine3"];
			}
			base.OnAppearing();
		}

		private void btnSave_Clicked(object sender, EventArgs e)
		{
			Dictionary<string, string> dct = new Dictionary<string, string>();
			// These keys must match the ones read in OnAppearing, because its dictionary indexer
			// throws on any missing key.
			dct.Add("footer", cbFooter.IsChecked.ToString());
			dct.Add("header", cbHeader.IsChecked.ToString());
			dct.Add("hLine1", entryHLine1.Text);
			dct.Add("hLine2", entryHLine2.Text);
			dct.Add("hLine3", entryHLine3.Text);
			dct.Add("fLine1", entryFLine1.Text);
			dct.Add("fLine2", entryFLine2.Text);
			dct.Add("fLine3", entryFLine3.Text);
			Preferences.Set("HeaderFooter", JsonConvert.SerializeObject(dct), "");
			Navigation.PopAsync();
		}

	}
}
