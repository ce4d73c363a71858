/*
 * Fills the lblplanet label with the thirteen short names from planetname, one per line, then
 * records "pp" as clsGen's current page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pp 
    {
        string[] planetname = new string[] { "Lag", "Sun", "Mon", "Mar", "Mer", "Jup", "Ven", "Sat", "Rah", "Ket", "Ura", "Nep", "Plu" };
        string[] sign() { return new string[] { "Cap", "Vir", "Sag", "Ari", "Lib", "Sag", "Can", "Cap", "Tau", "Sco", "Ari", "Aqu", "Sag" };}
        string[] degree() { return new string[] { "Cap", "Vir", "Sag", "Ari", "Lib", "Sag", "Can", "Cap", "Tau", "Sco", "Ari", "Aqu", "Sag" }; }

        public pp()
        {

            // Must run first, because it creates lblplanet, which the loop then writes to.
            InitializeComponent();

          
            for (int i = 0; i < planetname.Length; i++)
            {
                // Appends to any text the XAML already gave the label, ending each name with CR
                // LF.
                lblplanet.Text = lblplanet.Text + planetname[i] + "\r\n";
            }             
              birthData.Gen_Classes.clsGen.CurrentPage = "pp";
         
        }

    }
}
