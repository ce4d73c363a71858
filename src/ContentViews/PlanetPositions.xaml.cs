/*
 * A Xamarin.Forms view that fills a grid with one row per planet from a list of per-planet
 * dictionaries. It shows the planet's sign, degree, nakshatra with pad, and red status symbols,
 * then the significators of the planet and of its sign, nakshatra, sub and sub-sub lords.
 * loadppres rebuilds the grid: it recomputes the significator table, removes the cells it made
 * before, and adds new labels and stacks. The significator checkbox shows or hides every
 * significator label and resizes those columns. The symbol checkbox flips a global setting and
 * raises the showsymbols event.
 */
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PlanetPositions : ContentView
	{
		List<Dictionary<string, string>> lstmain;
		public EventHandler showsymbols, showSignifications;
		/// <summary>
		/// Keys 0 to 12 map a planet index to its significator numbers. Element 0 is shown with a
		/// leading "+" and later non-zero elements follow it.
		/// </summary>
		public Dictionary<int, int[]> dictsignification;
		/// <summary>
		/// Every significator label made during the current build, so their visibility can be
		/// switched together. It is cleared whenever the grid cells are removed.
		/// </summary>
		List<Label> lstlblsignifications = new List<Label>();
		string[] naknames;
		string[] plnames;
		string[] rashinames;
		/// <summary>
		/// Passed to the significator calculation. A new value only takes effect on the next call
		/// to loadppres.
		/// </summary>
		public int rotate;

		/// <summary>
		/// The name arrays must be loaded before loadppres runs, because it indexes them by planet,
		/// sign and nakshatra number. Subscribers attach only after construction, so setting
		/// chkboxSymb here cannot flip the global symbol setting.
		/// </summary>
		public PlanetPositions(List<Dictionary<string, string>> lst, string Title,bool showSignification=true)
		{
			InitializeComponent();
			lblName.Text = Title;
			lblName.TextColor = clsGen.headingColor;
			lblSignificators.Text = clsLanguage.getLanguageString("Significators");
			naknames = clsAstroCalc.getNakNames();
			plnames = clsAstroCalc.getPlanetNames();
			rashinames = clsAstroCalc.getRashiNames();
			lblh1.Text = clsLanguage.getLanguageString("Sign");
			lblh2.Text = clsLanguage.getLanguageString("D:M:S");
			lblh3.Text = clsLanguage.getLanguageString("Nak");
			lblh4.Text = clsLanguage.getLanguageString("R Lord");
			lblh7.Text = clsLanguage.getLanguageString("NL");
			lblh10.Text = clsLanguage.getLanguageString("SL");
			lblh13.Text = clsLanguage.getLanguageString("SSL");
			string tStr1 = clsLanguage.getLanguageString("Pos");
			string tStr2 = clsLanguage.getLanguageString("Owns");
			lblh5.Text = tStr1;
			lblh6.Text = tStr2;
			lblh8.Text = tStr1;
			lblh9.Text = tStr2;
			lblh11.Text = tStr1;
			lblh12.Text = tStr2;
			lblh14.Text = tStr1;
			lblh15.Text = tStr2;
			lstmain = lst;

			loadppres(lst);

			if (!showSignification)
			{
				chkboxSign.IsVisible = false;
				lblSignificators.IsVisible = false;
			}
			chkboxSymb.IsChecked = clsAppSettings.showunicodetext;
		}

		void getSignifications(List<Dictionary<string, string>> lst)
		{
			dictsignification = new Dictionary<int, int[]>();
			// Always builds 13 entries, whatever the length of the list.
			for (int i = 0; i < 13; i++)
			{
				dictsignification.Add(i, clsSignificators.getSignificationPL(i, lst, rotate, false));
			}
		}


		async Task startindicator()
		{
			activity.IsRunning = true;
			activity.IsEnabled = true;
			activity.IsVisible = true;
			// The short delay lets the indicator render before any following work.
			await Task.Delay(100);
		}

		void stopindicator()
		{
			activity.IsEnabled = false;
			activity.IsVisible = false;
			activity.IsRunning = false;
		}

		void removeGridChildern()
		{
			// Cells whose ClassId is "NA" are kept, so static cells survive a rebuild. Every other
			// label and stack is removed.
			var items = grid.Children.OfType<Label>().Where(x => x.ClassId != "NA").ToList();
			var stks = grid.Children.OfType<StackLayout>().Where(x => x.ClassId != "NA").ToList();
			items.ForEach(x => grid.Children.Remove(x));
			stks.ForEach(x => grid.Children.Remove(x as View));
			lstlblsignifications.Clear();
		}

		async public void loadppres(List<Dictionary<string, string>> lst)
		{
			getSignifications(lst);
			removeGridChildern();
			for (int i = 0; i < lst.Count; i++)
			{
				if (clsAppSettings.ShowAllPlanets)
				{
					if (i == 10 || i == 11 || i == 12)
					{
						// With all planets shown, rows 10 to 12 take row9's height.
						var a = this.row9.Height;
						this.row10.Height = a;
						this.row11.Height = a;
						this.row12.Height = a;
					}
				}
				var lbl0 = (Label)this.FindByName("lbl" + i);
				lbl0.Text = plnames[i];
				lbl0.TextColor = clsGen.getPlanetColor(i.ToString());

				var dict = lst[i];
				// Row i+1 is used because row 0 holds the headers. The Rashi and Nakshatra values
				// are number strings that index the name arrays.
				setLabel(rashinames[(Convert.ToInt16(dict["Rashi"]))], i + 1, 3, grid);
				setLabel(dict["Degree"], i + 1, 4, grid);
				setLabel(naknames[Convert.ToInt16(dict["Nakshatra"])] + "-" + dict["Pad"], i + 1, 5, grid, false, true);
				var rshlrd = dict["SignLord"];
				var nakshlrd = dict["NakshatraLord"];
				var sublrd = dict["SubLord"];
				var subsublrd = dict["SubSubLord"];
				if (i > 0)
				{
					var stkl = (StackLayout)this.FindByName("stkSigns" + i);
					// Labels tagged "Rem" are the symbols added on an earlier build. They are
					// removed so that symbols do not pile up.
					stkl.Children.OfType<Label>().ToList().Where(x => x.ClassId == "Rem").All(x => stkl.Children.Remove(x));
					var lbl = getSigns(dict);
					stkl.Children.Add(lbl);
				}
				// The planet's own significators leave out its name label, so they fill only
				// columns 1 and 2.
				if (i > 0) setStack(getsignificationandPlanet(i.ToString(), lst, rotate), i + 1, 0, false);

				setWidhtofColumns();
				// Each lord value is a planet-number string, and it must be a key of
				// dictsignification. Its name, main significator and remaining significators go in
				// three adjacent columns, starting at 6, 9, 12 and 15.
				setStack(getsignificationandPlanet(rshlrd, lst, rotate, false,false), i + 1, 6, true);
				setStack(getsignificationandPlanet(nakshlrd, lst, rotate, false,false), i + 1, 9, true);
				setStack(getsignificationandPlanet(sublrd, lst, rotate, false,false), i + 1, 12, true);
				setStack(getsignificationandPlanet(subsublrd, lst, rotate, false,false), i + 1, 15, true);
			}
			// Labels are created visible, so this matches them to the checkbox state after a
			// rebuild.
			lstlblsignifications.ForEach(x => x.IsVisible = chkboxSign.IsChecked);
		}

		void setWidhtofColumns()
		{
			// When checked, the significator columns get fixed widths and the view asks for 810
			// wide. When unchecked, they collapse to zero and the view asks for 475.
			if (chkboxSign.IsChecked)
			{
				col7.Width = new GridLength(25);
				col6.Width = new GridLength(40);
				col10.Width = new GridLength(25);
				col9.Width = new GridLength(40);
				col13.Width = new GridLength(25);
				col12.Width = new GridLength(40);
				col16.Width = new GridLength(25);
				col15.Width = new GridLength(40);
				col17.Width = new GridLength(25);
				col18.Width = new GridLength(40);
				bv1.IsVisible = true;
				bv3.IsVisible = true;
				bv4.IsVisible = true;
				bv5.IsVisible = true;
				bv6.IsVisible = true;
				WidthRequest = 810;
			}
			else
			{
				var lgt = new GridLength(0);
				col6.Width = lgt;
				col7.Width = lgt;
				col10.Width = lgt;
				col9.Width = lgt;
				col13.Width = lgt;
				col12.Width = lgt;
				col16.Width = lgt;
				col15.Width = lgt;
				col17.Width = lgt;
				col18.Width = lgt;
				bv1.IsVisible = false;
				bv3.IsVisible = false;
				bv4.IsVisible = false;
				bv5.IsVisible = false;
				bv6.IsVisible = false;
				WidthRequest = 475;
			}
		}

		/// <summary>
		/// Returns at least two labels: the colored planet name, then "+" and the first
		/// significator. After those comes one label for each later non-zero value. For example,
		/// {3, 5, 0, 8} gives "+3", "5", ",8": a zero is skipped, but every value after index 1
		/// still gets a comma.
		/// </summary>
		public List<Label> getsignificationandPlanet(string planame, List<Dictionary<string, string>> lst,
			int rotate = 0, bool addrashi = false, bool visible = false)
		{
			List<Label> lbls = new List<Label>();

			int[] lstsigns = dictsignification.FirstOrDefault(x => x.Key == Convert.ToInt32(planame)).Value;
			Label lblplanet = GetLable(planame, Color.Black, true);
			lbls.Add(lblplanet);
			Label lblMain = GetLable("+" + lstsigns[0], Color.Black);
			lbls.Add(lblMain);
			lstlblsignifications.Add(lblMain);
			string strcomma = "";
			for (int i = 1; i < lstsigns.Count(); i++)
			{
				if (lstsigns[i] != 0)
				{
					Label lblit = GetLable(strcomma + lstsigns[i].ToString(), Color.Black);
					lbls.Add(lblit);
					lstlblsignifications.Add(lblit);
				}
				strcomma = (",");
			}
			return lbls;
		}

		Label GetLable(string str, Color cl, bool addcolor = false)
		{
			Label lblplanet = new Label
			{
				Text = clsLanguage.getLanguageString(str),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.Center,
				TextColor = cl
			};
			if (addcolor)
			{
				lblplanet.Text = plnames[Convert.ToInt32(str)];
				lblplanet.TextColor = clsGen.getPlanetColor(str);
			}
			else
			{
				// The negative side margin packs the significator numbers closely in their stack.
				lblplanet.Margin = new Thickness(-2, 0, -2, 0);
			}
			return lblplanet;
		}

		void setLabel(string str, int row, int col, Grid grid, bool addcolor = false, bool blnleftalign = false)
		{
			Label lbl = new Label
			{
				Text = clsLanguage.getLanguageString(str),
				HorizontalTextAlignment = TextAlignment.Center,
			};
			if (blnleftalign)
				lbl.HorizontalTextAlignment = TextAlignment.Start;

			if (addcolor)
			{
				// With addcolor set, str must be a planet number. The name and color replace the
				// translated text.
				var lne = plnames[(Convert.ToInt16(str))];
				lbl.Text = lne;
				lbl.TextColor = clsGen.getPlanetColor(str);
			}
			Grid.SetRow(lbl, row);
			Grid.SetColumn(lbl, col);

			grid.Children.Add(lbl);
		}

		Label getSigns(Dictionary<string, string> dict)
		{
			// The width starts at 35 and grows by 10 for each symbol shown. Retrograde plus
			// exalted gives 55.
			int i = 35;
			Label lblSigns = new Label { TextColor = Color.Red, ClassId = "Rem" };
			// Retrograde, Deblitated and Exalted are read with the indexer, so those keys must
			// exist. Combust is optional and checked first.
			if (!string.IsNullOrEmpty(dict["Retrograde"]))
			{
				i += 10;
				lblSigns.Text += "⁃";
			}
			if (!string.IsNullOrEmpty(dict["Deblitated"]))
			{
				i += 10;
				lblSigns.Text += "✷";
			}
			if (dict.ContainsKey("Combust"))
			{
				if (!string.IsNullOrEmpty(dict["Combust"]))
				{
					i += 10;
					lblSigns.Text += "☀";
				}
			}
			if (!string.IsNullOrEmpty(dict["Exalted"]))
			{
				i += 10;
				lblSigns.Text += "＋";
			}
			// col1 only widens, so it ends up fitting the row with the most symbols.
			if (col1.Width.Value < i) col1.Width = new GridLength(i);
			return lblSigns;
		}

		void setStack(List<Label> lst, int row, int col, bool addplanet = true)
		{
			// lst must hold at least two labels. The first goes in col, the second in col+1, and
			// any others share a horizontal stack in col+2.
			if (addplanet)
				SetItemtoGrid(lst[0], row, col);
			SetItemtoGrid(lst[1], row, col + 1);
			var stk = new StackLayout
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Orientation = StackOrientation.Horizontal
			};
			for (int i = 2; i < lst.Count(); i++)
			{
				stk.Children.Add(lst[i]);
			}
			SetItemtoGrid(stk, row, col + 2);
		}

		void SetItemtoGrid(View element, int row, int col)
		{
			Grid.SetRow(element, row);
			Grid.SetColumn(element, col);
			grid.Children.Add(element);
		}

		async private void chkboxSign_CheckedChanged(object sender, CheckedChangedEventArgs e)
		{
			// Outside listeners are told first, and then this view updates its own labels and
			// column widths.
			if (showSignifications != null) showSignifications(sender, e);
			lstlblsignifications.ForEach(x => x.IsVisible = chkboxSign.IsChecked);
			setWidhtofColumns();
		}

		private void chkboxSymb_CheckedChanged(object sender, CheckedChangedEventArgs e)
		{
			// The global setting flips only when a listener is attached, so with no subscriber the
			// checkbox changes nothing else.
			if (showsymbols != null)
			{
				clsAppSettings.showunicodetext = !clsAppSettings.showunicodetext;
				showsymbols(sender, e);
			}
		}
	}
}
