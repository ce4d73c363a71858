/*
 * Shows nine antar dasha blocks stacked vertically, one for each slice of a three-dimensional
 * string table. setData reads the table from the JSON cached in Application.Current.Properties
 * under "AntarDasha". When that key is absent, it computes the table through getDashaResult, which
 * also caches the maha, pratyantar and sookshama tables. getArray copies out each slice, and a
 * dashaDisplay view receives it along with a starting date read from the previous slice. The
 * appear flag stops OnAppearing from rebuilding after a successful load, while the quick-show
 * change event rebuilds on demand.
 */
using System;
using System.Threading.Tasks;
using AstroClass;
using birthData.AstroClasses;
using birthData.ContentViews;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.DashaPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgAntarDasha : ContentPage
    {
        

        public pgAntarDasha()
        {
            InitializeComponent();
            clsGen.CurrentPage = "pgAntarDasha";
        }

        string[,,] antarDasha;
        string[] DashaPLNames;
        public bool appear;
        birthdata bd;
        protected override void OnAppearing()
        {
            
            
                // appear is set only at the end of a successful setData, so a load that stopped on
                // a null table is tried again on the next appearance.
                if (!appear)
                {                
                    setData(); 
                }

            
        }
        public async void setData() {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            // Awaiting a short delay returns control to the UI thread, which lets the loading
            // indicator render before the synchronous work below.
            await Task.Delay(20);
            stkmain.Children.Clear();
            
            if (clsGen.CheckPropertiesContains("AntarDasha"))
            {
                antarDasha = JsonConvert.DeserializeObject<string[,,]>(Application.Current.Properties["AntarDasha"].ToString());
                // The cached path takes planet names from the static Dasavimyogini.DashaSPlanet,
                // while the computed path uses the instance's DashaPlanets.
                DashaPLNames = Dasavimyogini.DashaSPlanet;
            }
            else
            {
                getDashaResult();
            }
            // On a first load, null here means there was no cache and the calculation failed,
            // because getDashaResult swallows its exception.
            if (antarDasha == null)
            {
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
                return;
            }
            
            
            string[,] arr2d1 = null;
            int arrIndex = 0;

            // Reads slices 0 to 8 in order, so the table's first dimension must hold at least nine
            // entries; i and j only drive the count, since setUcDashatoGrid ignores row and col.
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    DateTime previousDate = DateTime.MinValue;
                    if (arr2d1 != null)
                    {
                        // Row 8, column 1 of the previous slice becomes the next block's starting
                        // date, and the first block gets DateTime.MinValue; slices therefore need
                        // at least nine rows and two columns.
                        previousDate = Convert.ToDateTime(arr2d1[8, 1]);    
                    }

                    arr2d1 = getArray(arrIndex, antarDasha);
                    setUcDashatoGrid(arr2d1, i, j, previousDate);
                    arrIndex++;
                }
            }
            
            appear = true;
            
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }

        void getDashaResult() {
            try
            {
                // All inputs come from the shared clsAstroCalc state, with pp[3] passed as the
                // last argument.
                Dasavimyogini dasavimyogini = new Dasavimyogini(clsAstroCalc.pp, clsAstroCalc.ppF2, clsAstroCalc.varga, clsAstroCalc.currentBirthdta.Date, clsAstroCalc.currentBirthdta.Month, clsAstroCalc.currentBirthdta.Year, clsAstroCalc.pp[3]);
                dasavimyogini.KD_Vimshottari(false, false);
                antarDasha = dasavimyogini.kd_ANTAR;
                DashaPLNames = dasavimyogini.DashaPlanets;
                // Caching all four tables as JSON lets later calls of setData take the cached path
                // instead of recalculating.
                Application.Current.Properties["MahaDasha"] = JsonConvert.SerializeObject(dasavimyogini.kd_Maha);
                Application.Current.Properties["AntarDasha"] = JsonConvert.SerializeObject(antarDasha);
                Application.Current.Properties["PratyantarDasha"] = JsonConvert.SerializeObject(dasavimyogini.kd_Pratya);
                Application.Current.Properties["SookshamDasha"] = JsonConvert.SerializeObject(dasavimyogini.kd_Sooksh);
            }
            catch (Exception)
            {
                
                
            }
            
        }
        void setUcDashatoGrid(string[,] arr, int row, int col,DateTime startingdate)
        {
            dashaDisplay uc = new dashaDisplay(arr,startingdate,DashaPLNames,false) { Margin = new Thickness(10) };
            stkmain.Children.Add(uc);
        
            
        }
         string[,] getArray(int index, string[,,] arr3d)
        {
            // Copies one slice into a new array of the same row and column size; for example,
            // index 2 of a 9x9x2 table yields a 9x2 array holding arr3d[2,l,j].
            int size1 = arr3d.GetLength(1);
            int size2 = arr3d.GetLength(2);

            string[,] arr2d = new string[size1, size2];

            for (int l = 0; l < size1; l++)
            {
                for (int j = 0; j < size2; j++)
                {
                    arr2d[l, j] = arr3d[index, l, j];
                }
            }

            return arr2d;
        }

        private void Quickshow_ChangeData(object sender, EventArgs e)
        {
            setData();
        }
    }
}
