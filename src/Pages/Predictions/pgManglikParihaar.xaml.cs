/*
 * Shows a Manglik Dosh cancellation card for the current birth data. On its first successful
 * appearance, the page takes the remedy text from the "Parihar" application property, or else
 * posts the birth data as JSON to a remote endpoint. It then builds a card from that text. Empty
 * or failed results show a "no Manglik Dosh" message instead.
 */
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Predictions
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgManglikParihaar : ContentPage
	{
		/// <summary>
		/// Set only after a load that had a connection, so the page builds its content at most
		/// once.
		/// </summary>
		bool appear;
		birthdata bd;
		string[] arrplanets;

		public pgManglikParihaar()
		{
			InitializeComponent();

			 bd = clsAstroCalc.currentBirthdta;
			 arrplanets = clsAstroCalc.getPlanetNamesFull();
			clsGen.CurrentPage= "pgManglikParihaar";
		}

		protected override void OnAppearing()
		{
			if (!appear)
			{
				// Returning before appear is set lets the page try again the next time it appears.
				if (!clsGen.NetConnected)
				{
					DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok");
					return;
				}

				appearPage();

				lblmanglik.Text = clsLanguage.getLanguageString("Manglik Dosh") + " " + clsLanguage.getLanguageString("Cancellation");

				appear = true;
			}
		}

		public void appearPage()
		{
			string strParihar = "";
			try
			{
				if (!clsGen.CheckPropertiesContains("Parihar"))
				{
					string strBd = JsonConvert.SerializeObject(bd);

					// The language id goes in the query string, so the returned text is in the
					// app's default language.
					Dictionary<string, string> dicparihar = JsonConvert.DeserializeObject<Dictionary<string, string>>(clsApi.PostApijson("match/getParihar?lang=" + ((int)clsAppSettings.DefaultLanguage).ToString(), strBd, "http://astro.example/"));


					if (dicparihar.ContainsKey("parihar"))
					{
						strParihar = dicparihar["parihar"];
					}
					else
					{
						addDefaultFrame("");
					}
				}
				else
				{
					// A cached value in application properties skips the network call.
					strParihar = ((IDictionary<string, object>)Application.Current.Properties)["Parihar"].ToString();
				}

				addDefaultFrame(strParihar);


			}
			catch (Exception ex)
			{

				// Any exception here, including a failed request or bad JSON, shows the "no dosh"
				// card.
				addDefaultFrame("");
			}
		}

		private void addDefaultFrame(string parihar)
		{
			Frame mainFrame = new Frame
			{
				BorderColor = Color.LightGray,
				HasShadow = true,
				CornerRadius = 10,
				Margin = new Thickness(10),
			};
			Label lblerror = new Label
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				TextColor = clsGen.headingColor,
				FontSize = 18
			};

			if (string.IsNullOrEmpty(parihar))
			{
				lblerror.Text = clsLanguage.getLanguageString("There is no Manglik Dosh in your Horoscope");
				mainFrame.Content = lblerror;
			}
			else
			{
				// Expects "header:lines", where the part after the first colon holds
				// newline-separated rules.
				string[] arrParihar = parihar.Split(':');

				Label lblHeaderText = new Label { Text = arrParihar[0], HorizontalTextAlignment = TextAlignment.Center };
				StackLayout stkmain = new StackLayout();
				stkmain.Children.Add(lblHeaderText);
				// For example, "H:a\nb\n" gives "\n• a\n• b\n• ". Cutting the last two characters
				// leaves "\n• a\n• b\n".
				string txt = "\n• " + string.Join("\n• ", arrParihar[1].Split('\n'));
				lblHeaderText.Text += txt.Substring(0,txt.Length-2);

				StackLayout stkExplain = new StackLayout { Orientation = StackOrientation.Horizontal };
				stkExplain.Children.Add(new Label { Text = "As per general Theory above rules neglected manglik dosha to some extent. for expert advice an expert astrologer must be consulted", HorizontalOptions = LayoutOptions.FillAndExpand });

				Button btnAsknow = new Button { HorizontalOptions = LayoutOptions.FillAndExpand, Text = clsLanguage.getLanguageString("Ask Now"), BackgroundColor = Color.FromHex("#0068eb"), TextColor = Color.White, CornerRadius = 10 };
				btnAsknow.Clicked += BtnAsknow_Clicked;
				stkExplain.Children.Add(btnAsknow);

				stkmain.Children.Add(stkExplain);

				mainFrame.Content = stkmain;

				
			}

			// This stkmain is the page's XAML layout, not the local variable above.
			this.stkmain.Children.Add(mainFrame);
		}

		private void BtnAsknow_Clicked(object sender, EventArgs e)
		{
			Navigation.PushAsync(new AskQuestions());
		}
	}
}
