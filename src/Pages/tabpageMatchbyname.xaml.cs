/*
 * Tabbed page that keeps the given result dictionary, records its own name in clsGen.CurrentPage,
 * and hands the "Compatibility" entry to the pgCompatibility tab.
 */
using System;
using System.Collections.Generic;
using birthData.Gen_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class tabpageMatchbyname : TabbedPage
    {

        Dictionary<string, string> dictres;
        public tabpageMatchbyname( Dictionary<string,string> dict)
        {
            InitializeComponent();
            dictres = dict;
            clsGen.CurrentPage = nameof(tabpageMatchbyname);
            // Runs after InitializeComponent so pgCompatibility exists; the indexer throws
            // KeyNotFoundException if "Compatibility" is missing.
            pgCompatibility.appear(dictres["Compatibility"]);

        }
        private void tabpage_PageChanged(object sender, EventArgs e)
        {
          
        }

    }
}
