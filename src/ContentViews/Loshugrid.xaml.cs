/*
 * Fills this grid view once from a date of birth, the first time its size changes: each nonzero
 * digit is appended to its matching label, that digit's placeholder label is hidden, and digits
 * never seen are optionally listed before the generated handler fires.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Loshugrid : ContentView
    {
        public EventHandler generated;
        public string dd, mm, yy, name, personno;
        public bool appear, showmissingnumbers;
        /// <summary>
        /// Starts as all nine digits and loses each one found, so 12/05/1990 leaves 3,4,6,7,8.
        /// </summary>
        public List<string> nos = new List<string>() { "1", "2", "3", "4", "5", "6", "7", "8", "9" };
        public Loshugrid()
        {
            InitializeComponent();

        }

        private void ContentView_SizeChanged(object sender, EventArgs e)
        {
            // Size changes can repeat, so this flag keeps digits from being appended twice.
            if (!appear)
            {
                string DOB = dd + mm + yy;
                lblName.Text = name;
                lblDOB.Text = dd + "/" + mm + "/" + yy;
                foreach (char c in DOB)
                {
                    // Zeros are skipped, and repeated digits are appended again, so 1990 puts "99"
                    // in lbl9.
                    if (c.ToString() != "0")
                    {
                        ((Label)this.FindByName("lbl" + c.ToString())).Text += c.ToString();
                        ((Label)this.FindByName("lbln" + c.ToString())).IsVisible = false;
                        if (nos.Contains(c.ToString())) { nos.Remove(c.ToString()); }
                    }
                }
                appear = true;
                if (showmissingnumbers)
                {
                    // personno is joined straight onto the list with no separator.
                    lblmissingnos.Text = "Missing Numbers " + personno + String.Join(",", nos);
                    lblmissingnos.IsVisible = true;
                }
                if (generated != null)
                    generated(sender, e);

            }
        }
    }
}
