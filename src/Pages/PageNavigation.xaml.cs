/*
 * Turns a menu selection into a new detail page wrapped in a NavigationPage, then closes the menu.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageNavigation : MasterDetailPage
    {
        public PageNavigation()
        {
            InitializeComponent();

            MasterPage.ListView.ItemSelected += ListView_ItemSelected;
            birthData.Gen_Classes.clsGen.CurrentPage = "PageNavigation";
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as PageNavigationMasterMenuItem;
            if (item == null)
                return;

            // The target type needs a public parameterless constructor, or this throws.
            var page = (Page)Activator.CreateInstance(item.TargetType);
            page.Title = item.Title;

            Detail = new NavigationPage(page);
            IsPresented = false;

            // Clearing the selection lets the same item be picked again; it raises ItemSelected
            // with null, which the check above ignores.
            MasterPage.ListView.SelectedItem = null;
        }
    }
}
