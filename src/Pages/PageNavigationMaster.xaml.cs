/*
 * Builds the side menu page for navigation. On construction it reads the logged-in user's email
 * from the "LoginCredential" preference into a static field, then binds a view model holding six
 * menu items, each naming in TargetType the page type it stands for. ListView is set to the XAML
 * list and made public for other code to reach.
 */
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageNavigationMaster : ContentPage
    {
        public ListView ListView;
        static string username;

        public PageNavigationMaster()
        {
            InitializeComponent();
            // Must run before BindingContext is set, because the view model's constructor reads
            // username for the last menu item's title.
            username = JsonConvert.DeserializeObject<clsUserDetails>(Preferences.Get("LoginCredential", "")).Email;
            BindingContext = new PageNavigationMasterViewModel();
            ListView = MenuItemsListView;
            // Records this page as current in the shared clsGen state.
            clsGen.CurrentPage = "PageNavigationMaster";
        }

        class PageNavigationMasterViewModel : INotifyPropertyChanged
        {
            public ObservableCollection<PageNavigationMasterMenuItem> MenuItems { get; set; }

            public PageNavigationMasterViewModel()
            {
                if (Preferences.ContainsKey("AppSettings"))
                { var appSettings = JsonConvert.DeserializeObject<clsAppSettings>(Preferences.Get("AppSettings", "").ToString()); }
                // Items get Ids 1 to 6 in display order. Titles 1 to 5 go through
                // clsLanguage.getLanguageString, while item 6 shows the raw email.
                MenuItems = new ObservableCollection<PageNavigationMasterMenuItem>(new[]
                {
                    new PageNavigationMasterMenuItem { Id = 1, Title = clsLanguage.getLanguageString("Home"), Icon = "home.png", TargetType = typeof (HomePage), icon="goforward.png"},
                    new PageNavigationMasterMenuItem { Id = 2, Title = clsLanguage.getLanguageString("Horoscope"), Icon = "panchang.png", TargetType = typeof (bdnew), icon="goforward.png"},
                    new PageNavigationMasterMenuItem { Id = 3, Title = clsLanguage.getLanguageString("Numerology"), Icon = "num.png", TargetType = typeof (numerology), icon="goforward.png" },
                    new PageNavigationMasterMenuItem { Id = 4, Title = clsLanguage.getLanguageString("Match Making"), Icon = "match.png", TargetType = typeof (match), icon="goforward.png" },
                    new PageNavigationMasterMenuItem { Id = 5, Title = clsLanguage.getLanguageString("Settings"), Icon = "setting.png", TargetType = typeof (settings), icon="goforward.png" },
                    new PageNavigationMasterMenuItem { Id = 6, Title = username, Icon = "user.png", TargetType = typeof (userProfile), icon = "goforward.png" },
                });
            }

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// CallerMemberName fills propertyName with the calling member's name. The method
            /// returns early when no handler is attached.
            /// </summary>
            void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]string propertyName = "")
            {
                if (PropertyChanged == null)
                    return;

                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    public class PageNavigationMasterMenuItem
    {
        public PageNavigationMasterMenuItem()
        {
            // Defaults TargetType to this class's own type, so it is not null on a new item.
            TargetType = typeof(PageNavigationMasterMenuItem);            
        }
        public int Id { get; set; }
        public string Title { get; set; }

        public string Icon { get; set; }
        public Type TargetType { get; set; }

        /// <summary>
        /// Separate from Icon. The menu built above sets it to "goforward.png" on every item, while
        /// Icon differs per item.
        /// </summary>
        public string icon { get; set; }
    }
}
