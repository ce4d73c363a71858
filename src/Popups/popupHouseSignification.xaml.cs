/*
 * Shows a popup with the house number and four texts, each picked from the list by ctype: type 0
 * as a plain line, and types 1, 2 and 3 as bullet lists.
 */
using birthData.ContentViews;
using birthData.Models;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popupHouseSignification : PopupPage
    {
        public popupHouseSignification(string houseno, List<housesignification> lst)
        {
            InitializeComponent();
            lblhouseno.Text = houseno;
            lst.ForEach((x) =>
            {
                // Removes every slash and double quote from each item's text before display.
                x.text = (x.text).Replace("/", "").Replace("\"", "");
            });
            // Each ctype from 0 to 3 must be present, since reading text on a missing match
            // throws.
            var startlinetext = lst.FirstOrDefault(x => x.ctype == 0).text;
            var karmictext = lst.FirstOrDefault(x => x.ctype == 1).text;
            var phytext = lst.FirstOrDefault(x => x.ctype == 2).text;
            var psytext = lst.FirstOrDefault(x => x.ctype == 3).text;

            startline.Text = startlinetext;
            // Each comma starts a new bullet, so "a,b" becomes "•a\n•b".
            lblkarmic.Text = "•"+string.Join("\n•" ,karmictext.Split(','));
            lblphy.Text = "•" + string.Join("\n•", phytext.Split(','));
            lblMental.Text = "•" + string.Join("\n•", psytext.Split(','));

        }
    }
}
