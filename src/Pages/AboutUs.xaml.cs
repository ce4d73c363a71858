            /*
             * Code-behind for a Xamarin.Forms page whose layout is defined in XAML compiled at
             * build time.
             */
            using Xamarin.Forms;
            using Xamarin.Forms.Xaml;
            
            namespace birthData.Pages
            {
                [XamlCompilation(XamlCompilationOptions.Compile)]
                public partial class AboutUs : global::Xamarin.Forms.ContentPage
                {
                    public AboutUs()
                    {
                        // Loads the XAML-defined layout; this must run before any named elements
                        // are touched.
                        InitializeComponent();
                    }
                }
            }
