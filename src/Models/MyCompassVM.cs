/*
 * Connects the device compass to a view. StartCommand subscribes to Xamarin.Essentials compass
 * readings and starts the sensor. Each reading sets Heading, whose setter uses CalculateDirection
 * to derive the label text, full direction name, a meaning string and a colour. StopCommand
 * unsubscribes and stops the sensor. Every derived property raises PropertyChanged, so bound
 * controls update as readings arrive, and both Start and Stop check Compass.IsMonitoring first.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace birthData.Models
{
    public partial class MyCompassVM : INotifyPropertyChanged
    {
         
        /// <summary>
        /// Both commands wrap private handlers that ignore the command parameter.
        /// </summary>
        public MyCompassVM()
        {
            StopCommand = new Command(Stop);
            StartCommand = new Command(Start);

        }
        void Start(object obj)
        {
            // When monitoring is already on, the handler is not attached a second time.
            if (Compass.IsMonitoring)
                return;

            Compass.ReadingChanged += Compass_ReadingChange;
            try
            {
                // UI speed with the low-pass filter gives smoothed readings; on a device without a
                // compass FeatureNotSupportedException is caught and Heading is never updated.
                Compass.Start(SensorSpeed.UI, applyLowPassFilter: true);
            }
            catch (FeatureNotSupportedException)
            {
                // Feature not supported on device
            }

        }

        void Compass_ReadingChange(object sender, CompassChangedEventArgs e)
        {
            // Passes the raw magnetic-north heading in degrees; the setter negates it before
            // storing.
            Heading = e.Reading.HeadingMagneticNorth;
        }

        void Stop(object obj)
        {
            // Stop does nothing unless monitoring is on, so calling it first or twice has no
            // effect.
            if (!Compass.IsMonitoring)
                return;

            Compass.ReadingChanged -= Compass_ReadingChange;
            Compass.Stop();
        }


        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
           => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        double _Heading;
        public double Heading
        {
            get { return _Heading; }
            set
            {
                // A reading of 90 is stored as -90, and bindings on Heading see the negative
                // value. CalculateDirection takes the absolute value, so the direction lookup
                // still uses 90.
                _Heading = -1 * value;
                // All four derived properties are set, each raising its own change, before Heading
                // itself is raised.
                var x = CalculateDirection(_Heading);
                LblText = x[0];
                Directions = x[1];
                Signify = x[2];
                // x[3] is a hex string from the colour table in CalculateDirection.
                SignifyColor = Color.FromHex(x[3]);
                OnPropertyChanged(nameof(Heading));

            }
        }

        Color _signifyColor;
        public Color SignifyColor
        {
            get
            { return _signifyColor; }
            set
            {
                _signifyColor = value;
                OnPropertyChanged(nameof(SignifyColor));
            }
        }

        string _lbltext;
        public string LblText
        {
            get { return _lbltext; }
            set
            {
                _lbltext = value;
                OnPropertyChanged(nameof(LblText));
            }
        }

        string _direction;
        public string Directions
        {
            get { return _direction; }
            set
            {
                _direction = value;
                OnPropertyChanged(nameof(Directions));
            }
        }

        string _Signify;
        public string Signify
        {
            get { return _Signify; }
            set
            {
                _Signify = value;
                OnPropertyChanged(nameof(Signify));
            }
        }

        /// <summary>
        /// Maps a heading to one of 16 sectors, each 22.5 degrees wide with N centred on 0. It
        /// returns four strings from parallel tables at that index: the rounded degrees with the
        /// short name, the full name, the meaning text and a hex colour.
        /// </summary>
        private string[] CalculateDirection(double degree)
        {
            var arrdir = new string[] { "N", "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE", "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW" };
            var arrdir2 = new string[] { "North", "North North East", "North East", "East North East", "East", "East South East", "South East", "South South East", "South", "South South West", "South West", "West South West", "West", "West North West", "North West", "North North West" };
            var vastu = new string[]{"Money, Opportunities" , "Health, Immunity" , "Clarity, Mind"  , "Recreation, Fun"  ,"Social Associations"  , "Anxiety, Churnning"   , "Fire, Cash Liqiudity"     , "Power, Confidence"  ,
        "Relaxation, Fame" , "Expenditure, Disposal" , "Relationship Skills" , "Education, Savings" , "Gain, Profits"  , "Depression, Detoxify" , "Support Banking" , "Sex Attraction"     };

            var arrhex = new string[]{"#00b8e6", "#00b8e6", "#00b8e6", "#2eb82e", "#2eb82e", "#2eb82e", "#ff1a1a", "#ff1a1a", "#ff1a1a", "#ffd480", "#ffd480", "#ffffff", "#ffffff", "#ffffff", "#ffffff", "#00b8e6" };
            // Math.Abs undoes the negation from the Heading setter, and Convert.ToInt32 rounds to
            // the nearest whole degree, with halves going to the even number.
            var xyz = System.Convert.ToInt32(Math.Abs(degree));
            // The running window starts at 348.75, the lower edge of the N sector.
            double a1 = 11.25 + 337.5;
            double a2 = a1;
            int zzz = 0;
            for (int i = 0; i < arrdir2.Length; i++)
            {


                a2 = a2 + 22.5;
                // Keeps the upper bound within 0 to 360; on the first pass 371.25 becomes 11.25,
                // so that window (348.75 to 11.25) can never match.
                if (a2 > 360) a2 = a2 - 360;
                // Because && binds tighter than ||, this reads as (348.75..360) or below 11.25, so
                // N is caught directly on every pass. As a worked case, 100 matches on i = 4 with
                // the window 78.75 to 101.25, giving E.
                if (xyz >= 348.75 && xyz <= 360 || xyz < 11.25)
                    zzz = 0;
                else if (xyz < a2 && xyz >= a1)
                    zzz = i;
                a1 = a2;

            }
            // Output order is label, full name, meaning, colour; for 100 this gives "100° E",
            // "East", "Social Associations" and "#2eb82e".
            string[] xx = new string[4];
            xx[0] = xyz + "° " + arrdir[zzz];
            xx[1] = (arrdir2[zzz]);
            xx[2] = (vastu[zzz]);
            xx[3] = (arrhex[zzz]);

            return xx;
        }

        /// <summary>
        /// The commands are created in the constructor and are read-only afterwards.
        /// </summary>
        public Command StopCommand { get; }

        public Command StartCommand { get; }
    }
}
