/*
 * Lays a compass image over a photo the user picks and turns the compass against the device's
 * magnetic heading. The constructor and OnAppearing start the compass sensor and attach
 * Compass_ReadingChanged. That handler adds an optional correction from entcorr, rotates img and
 * writes the heading text. OnDisappearing detaches the handler and stops the sensor. Lockchanged
 * flips the static blnRotate flag, which stops rotation and swaps img for a frozen copy,
 * imgafterlock. Button handlers move img in steps of 10, change its picture or opacity, and rotate
 * the whole grid container.
 */
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompassPlot : ContentPage
    {
        /// <summary>
        /// Static, so the lock state outlives this page instance; a page opened again starts in
        /// whatever state the last one left.
        /// </summary>
        static bool blnRotate = true;
        /// <summary>
        /// Last raw heading in degrees, shared by every instance of the page.
        /// </summary>
        static double value = 0;

        /// <summary>
        /// Captured after InitializeComponent so Center_Clicked can restore the margin set in XAML.
        /// </summary>
        Thickness originalmargin;

        double height, width;
        /// <summary>
        /// Accumulated grid rotation in degrees, with no wrap; for example, three left taps give
        /// -30.
        /// </summary>
        double rotategrid;
        public CompassPlot()
        {
            InitializeComponent();
            //Set the rotation to compass
            Start();
            // The constructor subscribes here and OnAppearing subscribes again, which is why
            // OnAppearing removes the handler before adding it.
            Xamarin.Essentials.Compass.ReadingChanged += Compass_ReadingChanged;
            //save the original margin  funtion to center
            originalmargin = img.Margin;

            img.WidthRequest = Application.Current.MainPage.Width; 
            width = Application.Current.MainPage.Width;

            //Enable the Background Image as Default
            chkbgImage.IsChecked = true;
            chkcompimg.IsChecked = true;
            // Choosing the first item sets the starting compass opacity through
            // Picker_SelectedIndexChanged.
            pkropacity.SelectedIndex = 0;
            Gen_Classes.clsGen.CurrentPage = "CompassPlot";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Start();
            // Removing first keeps exactly one subscription; removing a handler that is not
            // attached does nothing.
            Xamarin.Essentials.Compass.ReadingChanged -= Compass_ReadingChanged;
            Xamarin.Essentials.Compass.ReadingChanged += Compass_ReadingChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Xamarin.Essentials.Compass.ReadingChanged -= Compass_ReadingChanged;
            // Start returns early when monitoring is already on, so stopping here lets the next
            // OnAppearing start the sensor again.
            if (Xamarin.Essentials.Compass.IsMonitoring)
                Xamarin.Essentials.Compass.Stop();
        }
        #region Select Plot
        private async void pickPhoto_Clicked(object sender, EventArgs e)
        {
            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                await DisplayAlert("Photos Not Supported", ":( Permission not granted to photos.", "OK");
                return;
            }
            // Only storage permission is checked; when it is missing it is requested, but nothing
            // is picked until the user taps again.
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
            if (status == PermissionStatus.Granted)
            {
                //your code on picking an image
                try
                {
                    var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                    {
                        PhotoSize = PhotoSize.Medium
                    });

                    if (file == null)
                        return;

                    // The lambda runs when the image loads, not here; it takes the stream and then
                    // disposes the picked file.
                    imgbg.Source = ImageSource.FromStream(() =>
                    {
                        var stream = file.GetStream();
                        file.Dispose();
                        return stream;
                    });  
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error", ex.Message, "OK");
                }
            }
            else
            {
                //your code on requesting permission to access photos
               await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);
            }
        }
        #endregion

        #region Compass Function
        void Compass_ReadingChanged(object sender, CompassChangedEventArgs e)
        {
            // Stored uncorrected, and CalculateDirection reads this value, so the compass letters
            // ignore the entcorr correction.
            value = e.Reading.HeadingMagneticNorth;
            
            // Rounds to whole degrees; for example, 123.6 becomes "124".
            var number = value.ToString("0");
            double Output;

            //sum up the compass and entered value
            
            try
            {
                // A heading of 124 with a correction of "-4" gives 120. Non-numeric text throws
                // FormatException and falls back to the uncorrected heading. The sum is not
                // wrapped, so 350 + 20 gives 370.
                Output = Convert.ToDouble(number) + (string.IsNullOrEmpty(entcorr.Text) ? 0 : Convert.ToDouble(entcorr.Text));
            }
            catch (FormatException)
            {
                Output = Convert.ToDouble(number);
            }
            // Complement shown after the dash; for example, 120 gives 240.
            var direction = (360 - Output);
            // While locked, readings still update value, but img and the label stay frozen.
            if (blnRotate)
            {
            // Turns the image opposite to the heading over 250 ms; the task is not awaited, so
            // each reading starts a new animation.
            img.RotateTo(-(Output), 250);
            lbl.Text = Output + " ° " + CalculateDirection(value) + " - " + direction.ToString();
            }
        }

        /// <summary>
        /// Errors only go to the console, so a device without a compass shows no updates and no
        /// message.
        /// </summary>
        public void Start()
                {
                    if (Xamarin.Essentials.Compass.IsMonitoring)
                        return;

                    try
                    {
                        Xamarin.Essentials.Compass.Start(SensorSpeed.UI);
                    }
                    catch (FeatureNotSupportedException fnsEx)
                    {
                        // Feature not supported on device
                        Console.WriteLine(fnsEx.Message);
                    }
                    catch (Exception ex)
                    {
                        // Other error has occurred.
                        Console.WriteLine(ex.Message);
                    }
                }

        /// <summary>
        /// Splits the circle into eight sectors with borders at 22, 67, 112 and so on; 100 gives
        /// "E", and anything from 337 up wraps back to "N".
        /// </summary>
        private string CalculateDirection(double degree)
        {
            if (degree < 22)
                return "N";
            else if (degree < 67)
                return "NE";
            else if (degree < 112)
                return "E";
            else if (degree < 157)
                return "SE";
            else if (degree < 202)
                return "S";
            else if (degree < 247)
                return "SW";
            else if (degree < 292)
                return "W";
            else if (degree < 337)
                return "NW";
            else
                return "N";
        }

        #endregion
    
        /// <summary>
        /// Resets value to 0, so direction is 360 and the branch is always taken. The image turns
        /// back to 0 and the label shows "0 ° N - ". When unlocked, the next reading overwrites
        /// this.
        /// </summary>
        private void btnRotate_Clicked(object sender, EventArgs e)
        {
            Start();
            value = Convert.ToDouble(0);
            var number = value.ToString("0");
            var direction = (360 - Convert.ToDouble(number));
            if (direction != 0)
            {
                img.RotateTo(Convert.ToDouble(number), 250);
                lbl.Text = number + " ° " + CalculateDirection(value) + " - ";
            }

        }

        private void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An item of "30" gives 0.3, so the compass opacity becomes 0.7.
            var output = Convert.ToDouble(pkropacity.SelectedItem.ToString()) / 100;
            img.Opacity = 1-output;
        }
        private void btnLocakImage_CLick(object sender, EventArgs e)
        {
            Lockchanged();
        }
        private void chkcompimg_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // The frozen copy is shown only while locked; otherwise the live image carries the
            // compass.
            img.IsVisible = chkcompimg.IsChecked;
            if (blnRotate==false)
            {
                imgafterlock.IsVisible = chkcompimg.IsChecked;
            }
            else
            {
                imgafterlock.IsVisible = false;
            }
        }

        private void chkbgImage_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // The background checkbox only takes effect while the compass image is visible.
            if (img.IsVisible)
            {
                imgbg.IsVisible =chkbgImage.IsChecked;
            }

        }
        #region Image Movement fucntion
        //To Handle the image movement
        private void down_Clicked(object sender, EventArgs e)
        {
            if (img.IsVisible)
            {
                // This two-value Thickness sets Right equal to Left and Bottom equal to Top, so
                // moving down also grows the bottom margin.
                img.Margin = new Thickness(img.Margin.Left, img.Margin.Top+10);
                setheightwidth();
            }

        }

        private void up_Clicked(object sender, EventArgs e)
        {
            if (img.IsVisible)
            {
                // Keeps the top margin from going below zero; a top of 5 cannot move up.
                if (img.Margin.Top > 0)
                {
                    img.Margin = new Thickness(img.Margin.Left, img.Margin.Top - 10);
                    setheightwidth();
                }
            
            }
        }

        private void left_Clicked(object sender, EventArgs e)
        {
            if (img.IsVisible)
            {
                // Left and right change in opposite directions, so the total horizontal margin
                // stays the same and the image keeps its width.
                img.Margin = new Thickness(img.Margin.Left - 10, img.Margin.Top,img.Margin.Right+10,img.Margin.Bottom);
                setheightwidth();
            }
        }

        private void right_Clicked(object sender, EventArgs e)
        {
            if (img.IsVisible)
            {
                img.Margin = new Thickness(img.Margin.Left + 10, img.Margin.Top,img.Margin.Right - 10, img.Margin.Bottom);
                setheightwidth();
            }

        }
        private void Center_Clicked(object sender, EventArgs e)
        {
            if (img.IsVisible)
            {
                // Restores the XAML margin but does not call setheightwidth.
                img.Margin = originalmargin;
            }
        }
        private void setheightwidth()
        {
          // Reapplies the page width stored in the constructor after each margin change.
          img.WidthRequest= width;
        }
        #endregion

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Lockchanged();
        }

        private void Lockchanged()
        {
            if (blnRotate)
                blnRotate = false;
            else
                blnRotate = true;

            lockimg.Source = blnRotate ? "/Drawable/lock.png" : "/Drawable/redlock.png";
            if (chkcompimg.IsChecked)
            {
                // Copies the live image's source, margin, rotation and opacity to imgafterlock, 5
                // units smaller. It then hides img while locked. With the compass image unchecked,
                // only the flag and the icon change.
                imgafterlock.IsVisible = blnRotate == false ? true : false;
                imgafterlock.Source = img.Source;
                imgafterlock.Margin = img.Margin;
                imgafterlock.HeightRequest = img.Height - 5;
                imgafterlock.WidthRequest = img.Width - 5;
                imgafterlock.Rotation = img.Rotation;
                imgafterlock.Opacity = img.Opacity;
                img.IsVisible = blnRotate;
            }
        }

        private void imgC1_Clicked(object sender, EventArgs e)
        {
            if (img.IsVisible)
            { 
            img.Source = "/Drawable/finalcomp.png";
            }

        }

        private void imgrotateLeft_click(object sender, EventArgs e)
        {
            rotategrid = rotategrid - 10;
            // Turns the whole container, background included, to the accumulated angle.
            gridpinchpancontainer.RotateTo(rotategrid, 250);
        }

        private void imgrotateRight_Click(object sender, EventArgs e)
        {
            rotategrid = rotategrid + 10;
            gridpinchpancontainer.RotateTo(rotategrid, 250);
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // Not awaited; leaving the page runs OnDisappearing, which stops the compass.
            Navigation.PopAsync();
        }

        private void imgC2_Clicked(object sender, EventArgs e)
        {
            if (img.IsVisible)
            {
                img.Source = "/Drawable/c2.png";
            }

        }
    }
}
