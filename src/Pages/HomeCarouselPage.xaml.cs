/*
 * A carousel page that opens on pghome and returns to it whenever swipev raises backpress.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeCarouselPage : CarouselPage {
        public HomeCarouselPage() {
            InitializeComponent();
            SelectedItem = pghome;
            // This must follow InitializeComponent, which assigns the XAML-named swipev field.
            swipev.backpress += Swipev_backpress;
        }

        void Swipev_backpress(object sender, EventArgs e) {
            SelectedItem = pghome;
        }
    }
}
