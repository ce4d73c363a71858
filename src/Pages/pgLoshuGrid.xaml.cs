/*
 * Shows a Lo Shu grid for a birth date in the stk layout, taking its input from application
 * properties or from a popup editor. OnAppearing builds once: with directlyopen set it fills name
 * and date labels and a grid showing missing numbers, otherwise it hides framebd and shows a plain
 * grid from the "bd" JSON. The edit handler waits for the popup to close and, on "save", rebuilds
 * the grid from the popup's values.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Gen_Classes;
using Newtonsoft.Json;
using birthData.Models;
using Rg.Plugins.Popup.Services;

namespace birthData.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgLoshuGrid : ContentPage
	{
		public bool directlyopen;
		/// <summary>
		/// Makes OnAppearing build the grid only on the first appearance, not each time the page
		/// comes back into view.
		/// </summary>
		bool appear;
		private string name, DOB;
		bdshort numero = new bdshort();

		public pgLoshuGrid ()
		{
			InitializeComponent ();
			clsGen.CurrentPage = "pgLoshuGrid";
		}

		protected override void OnAppearing()
		{
			if(!appear)
            {
				appear = true;
				// directlyopen must be set before the page first appears, as it is read only here.
				if(directlyopen)
                {
					loadloshugrid();
					return;
                }
				birthdata d = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());
				framebd.IsVisible = false;
				stk.Children.Add(new ContentViews.Loshugrid { dd = d.Date, mm = d.Month, yy = d.Year });
			}
		}

		private void loadloshugrid()
        {
			stk.Children.Clear();
			// Order of input: the stored NumerologyInput object first, then the "bd" JSON, then a
			// fixed sample.
			if (clsGen.CheckPropertiesContains("NumerologyInput"))
			{
				numero = (bdshort)Application.Current.Properties["NumerologyInput"];
			}
			else if (clsGen.CheckPropertiesContains("bd"))
			{   // input in full birthdata format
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
			lblName.Text = numero.Name;
			lblDOB.Text = numero.Date + "/" + numero.Month + "/" + numero.Year;

			stk.Children.Add(new ContentViews.Loshugrid { dd = numero.Date, mm = numero.Month, yy = numero.Year, name = numero.Name, showmissingnumbers = true });
		}

		private async void editBd_CLick(object sender, EventArgs e)
		{
			var popup = new Popups.bdShortInput()
			{
				dd = numero.Date,
				mm = numero.Month,
				yy = numero.Year,
				name = numero.Name
			};
			await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup, animate: true);
			var x = await popup.PopupClosedTask;
			// Any result other than "save" leaves the current grid and labels as they were.
			if (x == "save")
			{
				name = popup.name;
				DOB = popup.DOB;
				numero = (bdshort)Application.Current.Properties["NumerologyInput"];
				// Clearing first keeps only one grid in the stack.
				stk.Children.Clear();
				lblName.Text = popup.name;
				lblDOB.Text = popup.dd + "/" + popup.mm + "/" + popup.yy;
				stk.Children.Add(new ContentViews.Loshugrid { dd = popup.dd, mm = popup.mm, yy = popup.yy, name = popup.name, showmissingnumbers = true });
			}
		}

		private void imgHome_Tapped(object sender, EventArgs e)
		{
			Navigation.PopAsync();
		}
	}
}
