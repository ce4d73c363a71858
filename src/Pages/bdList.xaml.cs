/*
 * Builds a page that, while being constructed, posts the current user's identifiers and secret
 * settings as JSON to a remote endpoint. If the reply passes the error check and is a JSON array,
 * it becomes a list of birthdata bound to the horizontal collection view.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Models;
using Newtonsoft.Json;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class bdList : ContentPage
    {
        public bdList()
        {
            // Must run before data() so that collectionViewListHorizontal exists when its
            // ItemsSource is set.
            InitializeComponent();
            data();
        }

        private string getData_api(string userid)
        {
            bdUserDetails p = new bdUserDetails();
            p.Userid = clsSetting.userid;
            p.apisecretkey = clsSetting.secretkey_bd;
            p.clientid = clsSetting.clientid_bd;

            string URI = "https://api.birthdata-service.example/" + clsSetting.getAll_bd;
            // The request body is the serialized bdUserDetails.
            string myParameters = JsonConvert.SerializeObject(p);
            string strData = clsApi.webResponsePost(myParameters, URI);

            return strData;
        }

        private void data()
        {

            List<birthdata> bdDetails = new List<birthdata>();
            string strData = getData_api(clsSetting.userid);

            // When the first status element is "0", nothing is bound and the view stays empty.
            string strErrstatus = clsApi.chkErrstatus(strData)[0];
            if (strErrstatus == "0")
            {
                return;
            }

            // Any reply that is not an array is left unbound.
            if (strData.StartsWith("["))
            {
                bdDetails = JsonConvert.DeserializeObject<List<birthdata>>(strData);
                collectionViewListHorizontal.ItemsSource = bdDetails;
            }

           
        }

        private void collectionViewListHorizontal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.CurrentSelection.ToString();
        }
    }
}
