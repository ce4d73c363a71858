/*
 * Fills four labels at construction with fixed, index-aligned rows from hard-coded arrays, then
 * records "ppd" in the shared static clsGen.CurrentPage.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ppd : ContentPage
    {
        public ppd()
        {
            InitializeComponent();
            // The arrays are parallel: the loop indexes all four by planet.Length, so each needs
            // at least 13 entries or an IndexOutOfRangeException is thrown.
            string[] planet = { "Lag", "Sun", "Mon", "Mar", "Mer", "Jup", "Ven", "Sat", "Rah", "Ket", "Ura", "Nep", "Plu" };
            string[] sign = { "Cap", "Vir", "Sag", "Ari", "Lib", "Sag", "Can", "Cap", "Tau", "Sco", "Ari", "Aqu", "Sag" };
            string[] Psign = { "Danis","Utpha", "Poha", "Ashwi", "Chitr", "Posha", "Ashle", "Utsha", "Mriga", "Jyesh", "Bharni", "PoBha", "UtSha" };
            string[] Deg = { "27'39", "17'49", "215'39", "96'09", "37'56", "66'34", "369'44", "269'309", "247'39","97'85", "27'39","53'90","17'309" };

            for (int i = 0; i < planet.Length; i++)
            {
                // Appending \r\n then \n after every entry keeps row i at the same line position
                // in each label.
                lblplanet.Text += planet[i] + "\r\n" + "\n";
                lblSign.Text += sign[i] + "\r\n" + "\n";
                lblDeg.Text += Deg[i] + "\r\n" + "\n";
                lblPred.Text += Psign[i] + "\r\n" + "\n";
            }
            Gen_Classes.clsGen.CurrentPage = "ppd";
        }
    }
}
