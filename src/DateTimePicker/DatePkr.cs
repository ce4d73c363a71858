using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace birthData.DateTimePicker
{
    public partial class DatePkr : PopupPage, INotifyPropertyChanged
    {
        /// <summary>
        /// The "converter" resource is read each time a year button is built, so it must exist by
        /// then.
        /// </summary>
        public void LoadDataBind()
        {
            DataTemplate dataTemplate = new DataTemplate(
               () => 
               {
                   var btnyear = new Button();
                   btnyear.Clicked += btnYear_Clicked;

                   // Binding paths "year" and "isselected" must match the clsyears property names.
                   btnyear.SetBinding(
                       Button.TextProperty,
                        new Binding("year"));

                   btnyear.SetBinding(Button.BackgroundColorProperty, new Binding
                   {
                         Path="isselected",
                           Converter= (IValueConverter)this.Resources["converter"]
                   
                   });

                   return btnyear;
               });



            obcollectionyear.ItemTemplate = dataTemplate;
        }


        #region Events

        public async void OnMonthClick(object sender, EventArgs e)
        {
            var ob = (Button)sender;

            btnMonthCurrent = ob;

            btnMonthCurrent.BackgroundColor = Color.LightGreen;


            // On the first pick there is no previous button, so nothing is cleared.
            if (btnMonthPrevious == null)
            {
                btnMonthPrevious = ob;

                btnMonthPrevious.BackgroundColor = Color.LightGreen;
            }

            // Clicking the selected button again keeps it green; only a different button clears
            // the old one.
            if (btnMonthPrevious != btnMonthCurrent)
            {

                btnMonthPrevious.BackgroundColor = Color.Transparent;

                btnMonthPrevious = ob;


            }

            month = ob.ClassId.ToString();

            // The pause keeps the highlight visible before NextPicker moves on.
            await Task.Delay(200);

            NextPicker();

        }

        public async void OnDateClick(object sender, EventArgs e)
        {

            var ob = (Button)sender;

            btnDateCurrent = ob;

            btnDateCurrent.BackgroundColor = Color.LightGreen;



            if (btnDatePrevious == null)
            {
                btnDatePrevious = ob;

                btnDatePrevious.BackgroundColor = Color.LightGreen;
            }

            // Same highlight rules as for months.
            if (btnDatePrevious != btnDateCurrent)
            {

                btnDatePrevious.BackgroundColor = Color.Transparent;

                btnDatePrevious = ob;


            }

            date = ob.Text;


            await Task.Delay(200);

            NextPicker();

        }

        #endregion

    }

}
