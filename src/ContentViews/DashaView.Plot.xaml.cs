/*
 * Fills DashaView's nine-row grid with dasha periods and handles drill-down, stepping back and
 * search. The tables mahaDasha, antarDasha, pratyantarDasha and sookshamDasha hold a lord code in
 * column 0 and an end date in column 1 for each period. A period's start is the previous period's
 * end, so each plot method carries a running start text from row to row. Rows are located either
 * by lord (the Plot and Comb methods) or by a date (FindPrtyAntarDasha, findSooksham). Tap
 * handlers change currentPlottedDasha and the mdindex, antrindex and pantarindex fields, then
 * redraw through PlotDasha.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using birthData.Gen_Classes;
using Xamarin.Forms;
using birthData.Models;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using birthData.Popups;
using Rg.Plugins.Popup.Services;

namespace birthData.ContentViews
{
    public partial class DashaView : ContentView
    {
        /// <summary>
        /// Shows the pratyantar periods of the antar dasha that contains dt. startDate begins as
        /// text built from bd's Date, Month and Year joined by "/", and each row that does not hold
        /// dt moves it to that row's end. On a match startDate stays at the found period's start,
        /// which is also its first sub-period's start, so the next walk can continue from it. With
        /// currentDasha true, the found rows are also kept in mdindex, antrindex and pantarindex
        /// for later stepping.
        /// </summary>
        private void FindPrtyAntarDasha(DateTime dt, bool currentDasha = false)
        {
            colAD.Width = new GridLength(65);
            colPD.Width = new GridLength(65);
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;

            string[,,,] dt1 = pratyantarDasha;
            // The size of the table's second dimension is used as the number of pratyantar rows
            // drawn, so the second and third dimensions must have the same size.
            int k = dt1.GetLength(1);


            int index1 = -1;
            int index2 = -1;
            string startDate = bd.Date + "/" + bd.Month + "/" + bd.Year;

            string endDate = "";
            // Only maha rows 0 to 8 are searched. If dt lies in none of them, index1 stays -1 and
            // the antarDasha read below fails with an index error.
            for (int f = 0; f < 9; f++)
            {
                endDate = mahaDasha[f, 1];
                if (clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(startDate, "0:0:0"), clsGen.converttoDatetime(endDate, "0:0:0")))
                {
                    index1 = f;
                    if (!currentDasha)
                    {
                        break;
                    }
                    else
                    {
                        mdindex = f;
                        break;
                    }
                }
                else
                {
                    startDate = endDate;
                }
            }
            // No reset is needed: startDate already holds the found maha's start, where its first
            // antar begins.
            for (int f = 0; f < 9; f++)
            {
                endDate = antarDasha[index1, f, 1];
                if (clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(startDate, "0:0:0"), clsGen.converttoDatetime(endDate, "0:0:0")))
                {
                    index2 = f;
                    if (!currentDasha)
                    {
                        break;
                    }
                    else
                    {
                        antrindex = f;
                        break;
                    }
                }
                else
                {
                    startDate = endDate;
                }
            }


            // The lords of the found maha and antar are converted once and repeated on every row.
            int plindex1 = getDashaPLName(Convert.ToInt16(mahaDasha[index1, 0]));
            int plindex2 = getDashaPLName(Convert.ToInt16(antarDasha[index1, index2, 0]));
            // Example: an antar starting on the text 5/3/2020 shows "05-03-2020" as the first
            // row's Start.
            string startDate1 = clsGen.converttoDatetime(startDate, "0:0:0").ToString("dd-MM-yyyy");
            for (int l = 0; l < k; l++)
            {

                //Start showing the heading into GUI

                FindtbAndSetText("MD" + (l + 1).ToString(), GetPlnameWithSignification(plindex1, "stakMD" + (l + 1).ToString()), true, true);
                FindtbAndSetText("AD" + (l + 1).ToString(), GetPlnameWithSignification(plindex2, "stakAD" + (l + 1).ToString()), true, true);

                int plindex3 = getDashaPLName(Convert.ToInt16(dt1[index1, index2, l, 0]));

                FindtbAndSetText("PD" + (l + 1).ToString(), GetPlnameWithSignification(plindex3, "stakPD" + (l + 1).ToString()), true, true);
                FindtbAndSetText("Start" + (l + 1).ToString(), startDate1);
                // The row's start is kept before startDate1 moves to this row's end. The pair
                // bounds the row for the dt test and both highlight calls, and the end then serves
                // as the next row's start.
                string startdate1 = startDate1;
                startDate1 = Convert.ToDateTime(dt1[index1, index2, l, 1]).ToString("dd-MM-yyyy");
                // Example: rows ending 10-03-2020 and 02-05-2020 with dt on 15-04-2020 highlight
                // row 2, and in currentDasha mode pantarindex becomes 1.
                if (clsGen.dateFallsBetween(dt,
                    clsGen.converttoDatetime(startdate1, "0:0:0"),
                    clsGen.converttoDatetime(startDate1, "0:0:0")))
                {
                    if (currentDasha)
                    {
                        pantarindex = l;
                    }
                    highlightRow(l + 1);
                }
                // Both calls get the same row bounds and the same 1-based row number as the dt
                // test above.
                HeighlightDOB(startdate1, startDate1, l + 1);
                HeighlightCurrent(startdate1, startDate1, l + 1);
                FindtbAndSetText("End" + (l + 1).ToString(), startDate1);

            }
        }

        /// <summary>
        /// Runs the same date walk one level deeper (maha, antar, pratyantar) and then draws the
        /// sookshma periods of the pratyantar that holds dt. Unlike FindPrtyAntarDasha, it stores
        /// no row indexes for stepping.
        /// </summary>
        private void findSooksham(DateTime dt)
        {
            colAD.Width = new GridLength(65);
            colPD.Width = new GridLength(65);
            colSD.Width = new GridLength(65);

            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            lblHSD.IsVisible = true;

            // The size of the second dimension again sets the row count, so it must match the
            // sookshma dimension.
            int k = sookshamDasha.GetLength(1);

            int index1 = -1, index2 = -1, index3 = -1; ;
            string startDate = bd.Date + "/" + bd.Month + "/" + bd.Year;

            string endDate = "";
            for (int f = 0; f < 9; f++)
            {
                endDate = mahaDasha[f, 1];
                if (clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(startDate, "0:0:0"), clsGen.converttoDatetime(endDate, "0:0:0")))
                {
                    index1 = f;
                    break;
                }
                else
                {
                    startDate = endDate;
                }
            }
            for (int f = 0; f < 9; f++)
            {
                endDate = antarDasha[index1, f, 1];
                if (clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(startDate, "0:0:0"), clsGen.converttoDatetime(endDate, "0:0:0")))
                {
                    index2 = f;
                    break;
                }
                else
                {
                    startDate = endDate;
                }
            }
            // The third walk starts from the found antar's start, the start of its first
            // pratyantar.
            for (int f = 0; f < 9; f++)
            {
                endDate = pratyantarDasha[index1, index2, f, 1];
                if (clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(startDate, "0:0:0"), clsGen.converttoDatetime(endDate, "0:0:0")))
                {
                    index3 = f;
                    break;
                }
                else
                {
                    startDate = endDate;
                }
            }
            int plindex1 = getDashaPLName(Convert.ToInt16(mahaDasha[index1, 0]));
            int plindex2 = getDashaPLName(Convert.ToInt16(antarDasha[index1, index2, 0]));
            int plindex3 = getDashaPLName(Convert.ToInt16(pratyantarDasha[index1, index2, index3, 0]));
            string startDate1 = clsGen.converttoDatetime(startDate, "0:0:0").ToString("dd-MM-yyyy");
            for (int l = 0; l < k; l++)
            {

                //Start showing the heading into GUI

                FindtbAndSetText("MD" + (l + 1).ToString(), GetPlnameWithSignification(plindex1, "stakMD" + (l + 1).ToString()), true, true);
                FindtbAndSetText("AD" + (l + 1).ToString(), GetPlnameWithSignification(plindex2, "stakAD" + (l + 1).ToString()), true, true);
                FindtbAndSetText("PD" + (l + 1).ToString(), GetPlnameWithSignification(plindex3, "stakPD" + (l + 1).ToString()), true, true);

                // Only the sookshma lord changes from row to row; the three parent lords found
                // above repeat on every row.
                int plindex4 = getDashaPLName(Convert.ToInt16(sookshamDasha[index1, index2, index3, l, 0]));

                FindtbAndSetText("SD" + (l + 1).ToString(), GetPlnameWithSignification(plindex4, "stakSD" + (l + 1).ToString()), true, true);
                FindtbAndSetText("Start" + (l + 1).ToString(), startDate1);
                string startdate1 = startDate1;
                startDate1 = Convert.ToDateTime(sookshamDasha[index1, index2, index3, l, 1]).ToString("dd-MM-yyyy");
                if (clsGen.dateFallsBetween(dt,
                    clsGen.converttoDatetime(startdate1, "0:0:0"),
                    clsGen.converttoDatetime(startDate1, "0:0:0")))
                {
                    highlightRow(l + 1);
                }
                HeighlightDOB(startdate1, startDate1, l + 1);
                HeighlightCurrent(startdate1, startDate1, l + 1);
                FindtbAndSetText("End" + (l + 1).ToString(), startDate1);
            }
        }

        /// <summary>
        /// Marks grid row i with a colored BoxView spanning seven columns. LowerChild moves it
        /// beneath the row's labels so their text stays readable. Row numbers are 1-based because
        /// callers pass the loop index plus one, leaving row 0 to the headers.
        /// </summary>
        private void highlightRow(int i)
        {
            lstboxview.Clear();
            BoxView bv = new BoxView();
            bv.Color = Color.FromHex("#e7ff89");
            BoxView bv1 = bv;
            lstboxview.Add(bv1);
            Grid.SetRow(bv1, i);
            Grid.SetColumn(bv1, 0);

            Grid.SetColumnSpan(bv1, 7);
            mainGrid.Children.Add(bv1);
            mainGrid.LowerChild(bv1);
        }

        private void addremoveRectangles(int row, bool removeonly = false)
        {
        }

        private void addremoveRectangle(int row, bool removeonly = false)
        {
        }

        private void addremoveRectangle(int row, string name, bool removeonly = false)
        {
        }

        /// <summary>
        /// Draws maha rows, starting row 1 from the birth-based text rather than "-". The loop
        /// stops one short of the table's length: for example, a 10-row table fills the nine grid
        /// rows and its last row is not shown.
        /// </summary>
        private void PlotMahaDasha(int index)
        {
            reInitialzevales();
            int dashaplanetIndex = getDashaPLName(index);
            string[,] md = mahaDasha;
            string startDate = bd.Date + "/" + bd.Month + "/" + bd.Year;
            int count1 = md.GetLength(0);
            for (int i = 0; i < count1 - 1; i++)
            {

                // Each stored lord code is converted through getDashaPLName before display.
                int index1 = getDashaPLName(Convert.ToInt16(md[i, 0]));
                FindtbAndSetText("MD" + (i + 1).ToString(), GetPlnameWithSignification(index1, "stakMD" + (i + 1).ToString()), true, true);
                if (index1 == dashaplanetIndex)
                {
                    addremoveRectangles(i + 1);
                }

                FindtbAndSetText("Start" + (i + 1).ToString(), startDate);
                string startdate = startDate;
                // The stored end date is reparsed and shown as dd-MM-yyyy; it also becomes the
                // next row's start.
                startDate = Convert.ToDateTime(md[i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(startdate, startDate, i + 1);
                HeighlightCurrent(startdate, startDate, i + 1);
                FindtbAndSetText("End" + (i + 1).ToString(), startDate);
            }
        }
        /// <summary>
        /// index and index2 are sequence codes turned into lords through getDashaPLName, and the
        /// maha row is found by matching lord rather than by position. If no row among the first
        /// nine matches, index keeps the code passed in and is used as the row. With highhlight
        /// false, the rows are drawn without a highlight.
        /// </summary>
        private void PlotAntarDasha(int index, int index2, bool highhlight = true)
        {
            colAD.Width = new GridLength(65);
            lblHAD.IsVisible = true;
            setHeading(3);
            int planetIndex = getDashaPLName(index);
            string[,,] ad = antarDasha;
            int count1 = ad.GetLength(1);

            int dashaPlIndex = getDashaPLName(index2);

            // The first match wins, so a lord that appears in a later row as well resolves to its
            // earliest place.
            for (int i = 0; i < 9; i++)
            {
                int plindex = getDashaPLName(Convert.ToInt16(mahaDasha[i, 0]));
                if (planetIndex == plindex)
                {
                    index = i;
                    break;
                }

            }

            // Example: a lord found at row 3 gives a first Start of mahaDasha[2,1] in dd-MM-yyyy;
            // at row 0 there is no stored start, so "-" is shown.
            string startDate = index == 0 ? "-" : Convert.ToDateTime(mahaDasha[index - 1, 1]).ToString("dd-MM-yyyy");

            for (int i = 0; i < count1; i++)
            {
                FindtbAndSetText("MD" + (i + 1).ToString(), GetPlnameWithSignification(planetIndex, "stakMD" + (i + 1).ToString()), true, true);

                int index1 = getDashaPLName(Convert.ToInt16(ad[index, i, 0]));
                if (index1 == dashaPlIndex)
                {
                    if (highhlight)
                    {
                        highlightRow(i + 1);
                    }
                }
                FindtbAndSetText("AD" + (i + 1).ToString(), GetPlnameWithSignification(index1, "stakAD" + (i + 1).ToString()), true, true);


                FindtbAndSetText("Start" + (i + 1).ToString(), startDate);
                string startdate = startDate;
                startDate = Convert.ToDateTime(ad[index, i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(startdate, startDate, i + 1);
                HeighlightCurrent(startdate, startDate, i + 1);
                FindtbAndSetText("End" + (i + 1).ToString(), startDate);
            }
        }

        /// <summary>
        /// Returns to the maha list (level -1) and resets mdindex, so the next maha drill-down
        /// starts clean.
        /// </summary>
        private void md_Tapped(object sEnder, EventArgs e)
        {
            currentPlottedDasha = -1;
            mdindex = 0;
            PlotDasha();
        }

        /// <summary>
        /// Shows level 0, the antar list of maha mdindex, and resets antrindex, the index used one
        /// level deeper.
        /// </summary>
        private void ad_tapped(object sEnder, EventArgs e)
        {
            currentPlottedDasha = 0;
            antrindex = 0;
            PlotDasha();
        }

        /// <summary>
        /// Shows level 1, the pratyantar list of antar antrindex, and resets pantarindex.
        /// </summary>
        private void Pd_tapped(object sEnder, EventArgs e)
        {
            currentPlottedDasha = 1;
            pantarindex = 0;
            PlotDasha();
        }

        /// <summary>
        /// Shows level 2, the sookshma list of pratyantar pantarindex, and resets sookshmantr.
        /// </summary>
        private void Sd_tapped(object sEnder, EventArgs e)
        {
            currentPlottedDasha = 2;
            sookshmantr = 0;
            PlotDasha();
        }

        private void chkboxsign_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            PlotCurrentDasha();
        }

        /// <summary>
        /// Steps one period back at the level shown, borrowing from the parent like a counter.
        /// Example at level 2: mdindex 2, antrindex 0, pantarindex 0 becomes mdindex 1, antrindex
        /// 8, pantarindex 8. At the very first period nothing changes, but PlotDasha still redraws.
        /// </summary>
        private void btnPrevious_Clicked(object sender, EventArgs e)
        {
            // On the maha list there is nothing to step back to, and no redraw happens.
            if (currentPlottedDasha < 0)
            {
            }
            else
            {
                if (currentPlottedDasha == 2)
                {
                    if (pantarindex > 0)
                    {
                        pantarindex -= 1;
                    }
                    else if (antrindex > 0)
                    {
                        antrindex -= 1;
                        pantarindex = 8;
                    }

                    else if (mdindex > 0)
                    {
                        mdindex -= 1;
                        antrindex = 8;
                        pantarindex = 8;
                    }
                }

                // Only one of the three level blocks runs, since none of them changes
                // currentPlottedDasha.
                if (currentPlottedDasha == 1)
                {
                    if (antrindex > 0)
                    {
                        antrindex -= 1;

                    }
                    else if (mdindex > 0)
                    {
                        mdindex -= 1;
                        antrindex = 8;
                    }
                }

                if (currentPlottedDasha == 0)
                {
                    if (mdindex > 0)
                    {
                        mdindex -= 1;
                    }
                }
                PlotDasha();
            }
        }
        /// <summary>
        /// SearchTappedDasha is hooked before the popup is pushed and combinationalsearch after it,
        /// so both handlers are attached while the popup is open. The code then waits on
        /// PopupClosedTask for the popup's result.
        /// </summary>
        private async void search_Clicked(object sender, EventArgs e)
        {
            popup = new popupDashaSearch(false);
            popup.SearchTappedDasha += Popup_SearchTappedDasha;
            await PopupNavigation.Instance.PushAsync(popup);
            popup.combinationalsearch += searchCombinational;
            string result = await popup.PopupClosedTask;
            // PopAllAsync is not awaited, so the search below starts without waiting for the pop
            // to finish.
            PopupNavigation.PopAllAsync();
            // When blnSearch is false the grid is left as it was. searchType 0 searches by date, 1
            // searches by up to four lords, and any other value only clears the rectangles.
            if (popup.blnSearch)
            {
                clearAllRectangle();
                if (popup.searchType == 0)
                {
                    searchbyDate(popup.searchdt);
                }
                else if (popup.searchType == 1)
                {
                    addremoveRectangle(0, true);
                    ClearstackChilderns();
                    searchbyPL(
                        popup.plindex1,
                        popup.plindex2,
                        popup.plindex3,
                        popup.plindex4);
                }
            }
        }
        /// <summary>
        /// The tapped item must be a dashaFound inside ItemTappedEventArgs, or the cast throws. The
        /// number of "-"-separated lords picks the level: two names show level 0, three show level
        /// 1, and four or more show level 2. Searching one hour after the start puts the date
        /// inside the period, not on the boundary it shares with the period before it.
        /// </summary>
        private void Popup_SearchTappedDasha(object sender, EventArgs e)
        {
            addremoveRectangle(0, true);
            ClearstackChilderns();
            dashaFound df = (dashaFound)((ItemTappedEventArgs)e).Item;
            string[] s = df.Plname.Split('-');
            if (s.Count() == 2)
            {
                currentPlottedDasha = 0;
            }
            else if (s.Count() == 3)
            {
                currentPlottedDasha = 1;
            }
            else
            {
                currentPlottedDasha = 2;
            }

            // "-" marks a period that starts with the first maha dasha, whose start is not shown: the hour before its end is searched instead
            searchbyDate(df.StartDt == "-" ? clsGen.converttoDatetime(df.endDt).AddHours(-1) : clsGen.converttoDatetime(df.StartDt).AddHours(1));
        }

        /// <summary>
        /// Passes the popup's four lord selections on to searchCombination.
        /// </summary>
        private void searchCombinational(object sender, EventArgs e)
        {
            searchCombination(popup.plindex1,
                       popup.plindex2,
                       popup.plindex3,
                       popup.plindex4);
        }

        /// <summary>
        /// index1 and index2 are turned into lords and located by matching lord, first in mahaDasha
        /// and then within that maha's antar rows. Every pratyantar row whose lord matches index3's
        /// lord is highlighted.
        /// </summary>
        private void PlotPrtyAntarDasha(int index1, int index2, int index3)
        {
            colAD.Width = new GridLength(65);
            colPD.Width = new GridLength(65);
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            setHeading(3);
            string[,,,] pad = pratyantarDasha;
            int count1 = pad.GetLength(1);
            int planetIndex = getDashaPLName(index1);
            int dashaPlIndex = getDashaPLName(index2);

            for (int i = 0; i < 9; i++)
            {
                int plindex = getDashaPLName(Convert.ToInt16(mahaDasha[i, 0]));
                if (planetIndex == plindex)
                {
                    index1 = i;
                    break;
                }

            }
            for (int i = 0; i < 9; i++)
            {
                int plindex = getDashaPLName(Convert.ToInt16(antarDasha[index1, i, 0]));
                if (dashaPlIndex == plindex)
                {
                    index2 = i;
                    break;
                }

            }

            // With pd left at 0, PeriodStart gives the antar's start: the previous antar's end,
            // else the previous maha's end, else "-".
            string startDate = AstroClass.Dasavimyogini.PeriodStart(mahaDasha, antarDasha, pratyantarDasha, index1, index2);

            int planetIndex1 = getDashaPLName(index3);
            for (int i = 0; i < count1; i++)
            {
                FindtbAndSetText("MD" + (i + 1).ToString(), GetPlnameWithSignification(planetIndex, "stakMD" + (i + 1).ToString()), true, true);
                FindtbAndSetText("AD" + (i + 1).ToString(), GetPlnameWithSignification(dashaPlIndex, "stakAD" + (i + 1).ToString()), true, true);
                int index4 = getDashaPLName(Convert.ToInt16(pad[index1, index2, i, 0]));
                FindtbAndSetText("PD" + (i + 1).ToString(), GetPlnameWithSignification(index4, "stakPD" + (i + 1).ToString()), true, true);
                if (index4 == planetIndex1)
                {
                    highlightRow(i + 1);
                }

                FindtbAndSetText("Start" + (i + 1).ToString(), startDate);
                string startdate = startDate;
                startDate = Convert.ToDateTime(pad[index1, index2, i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(startdate, startDate, i + 1);
                HeighlightCurrent(startdate, startDate, i + 1);
                FindtbAndSetText("End" + (i + 1).ToString(), startDate);
            }
        }

        /// <summary>
        /// Finds the maha, antar and pratyantar rows by lord in turn, each search inside the row
        /// found before it, then draws that pratyantar's sookshma periods and highlights those
        /// whose lord matches index4's.
        /// </summary>
        private void PlotSooksham(int index1, int index2, int index3, int index4)
        {
            colAD.Width = new GridLength(65);
            colPD.Width = new GridLength(65);
            colSD.Width = new GridLength(65);
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            lblHSD.IsVisible = true;
            int planetIndex = getDashaPLName(index1);
            int dashaPlIndex = getDashaPLName(index2);
            int pratyantarDashaIndex = getDashaPLName(index3);
            int sookshmDashaIndex = getDashaPLName(index4);
            string[,,,,] sookDt = sookshamDasha;
            int count1 = sookDt.GetLength(1);
            for (int i = 0; i < 9; i++)
            {
                int plindex = getDashaPLName(Convert.ToInt16(mahaDasha[i, 0]));
                if (planetIndex == plindex)
                {
                    index1 = i;
                    break;
                }
            }
            for (int i = 0; i < 9; i++)
            {
                int plindex = getDashaPLName(Convert.ToInt16(antarDasha[index1, i, 0]));
                if (dashaPlIndex == plindex)
                {
                    index2 = i;
                    break;
                }
            }
            for (int i = 0; i < 9; i++)
            {
                int plindex = getDashaPLName(Convert.ToInt16(pratyantarDasha[index1, index2, i, 0]));
                if (pratyantarDashaIndex == plindex)
                {
                    index3 = i;
                    break;
                }
            }
            // Passing index3 as pd makes PeriodStart return the pratyantar's own start, taken from
            // the pratyantar before it or from its parents when it is the first.
            string startDate = AstroClass.Dasavimyogini.PeriodStart(mahaDasha, antarDasha, pratyantarDasha, index1, index2, index3);
            for (int i = 0; i < count1; i++)
            {
                FindtbAndSetText("MD" + (i + 1).ToString(), GetPlnameWithSignification(planetIndex, "stakMD" + (i + 1).ToString()), true, true);
                FindtbAndSetText("AD" + (i + 1).ToString(), GetPlnameWithSignification(dashaPlIndex, "stakAD" + (i + 1).ToString()), true, true);
                FindtbAndSetText("PD" + (i + 1).ToString(), GetPlnameWithSignification(pratyantarDashaIndex, "stakPD" + (i + 1).ToString()), true, true);
                int plindex1 = getDashaPLName(Convert.ToInt16(sookshamDasha[index1, index2, index3, i, 0]));
                FindtbAndSetText("SD" + (i + 1).ToString(), GetPlnameWithSignification(plindex1, "stakSD" + (i + 1).ToString()), true, true);
                if (plindex1 == sookshmDashaIndex)
                {
                    highlightRow(i + 1);
                }

                FindtbAndSetText("Start" + (i + 1).ToString(), startDate);
                string startdate = startDate;
                startDate = Convert.ToDateTime(sookshamDasha[index1, index2, index3, i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(startdate, startDate, i + 1);
                HeighlightCurrent(startdate, startDate, i + 1);
                FindtbAndSetText("End" + (i + 1).ToString(), startDate);
            }
        }

        /// <summary>
        /// The tapped label's ClassId text is the row index and must parse as an integer. Because
        /// indexDasha is set to 0 just before the test, the branch depends only on
        /// currentPlottedDasha: from the maha list the tapped row becomes mdindex and its antar
        /// list opens, and from a deeper level the view returns to level 0 without changing
        /// mdindex.
        /// </summary>
        private void MahaDasha_Tapped(object sEnder, EventArgs e)
        {
            int index = Convert.ToInt32(((Label)sEnder).ClassId);
            indexDasha = 0;

            if (indexDasha == 0 && currentPlottedDasha == -1)
            {
                mdindex = index;
                currentPlottedDasha = 0;
            }
            else if (indexDasha == 0 && currentPlottedDasha == 0 || indexDasha == 0 && currentPlottedDasha == 1 || indexDasha == 0 && currentPlottedDasha == 2)
            {
                currentPlottedDasha = 0;
            }
            PlotDasha();
        }

        /// <summary>
        /// From level 0, the tapped row becomes antrindex and its pratyantar list opens. From level
        /// 1 or 2 the view returns to level 1. On the maha list only PlotDasha runs.
        /// </summary>
        private void AntarDasha_Tapped(object sEnder, EventArgs e)
        {

            int index = Convert.ToInt32(((Label)sEnder).ClassId);
            indexDasha = 1;

            if (indexDasha == 1 && currentPlottedDasha == 0)
            {
                antrindex = index;
                currentPlottedDasha = 1;
            }
            else if (indexDasha == 1 && currentPlottedDasha == 1 || indexDasha == 1 && currentPlottedDasha == 2)
            {
                currentPlottedDasha = 1;
            }

            PlotDasha();
        }

        /// <summary>
        /// From level 1, the tapped row becomes pantarindex and its sookshma list opens; from any
        /// other level the level stays and PlotDasha redraws.
        /// </summary>
        private void PrytAntarDasha_Tapped(object sEnder, EventArgs e)
        {

            int index = Convert.ToInt32(((Label)sEnder).ClassId);
            indexDasha = 2;

            if (indexDasha == 2 && currentPlottedDasha == 1)
            {
                pantarindex = index;
                currentPlottedDasha = 2;
            }
            else if (indexDasha == 1 && currentPlottedDasha == 2)
            {
                currentPlottedDasha = 2;
            }
            PlotDasha();
        }
        private void SookshamDasha_Tapped(object sEnder, EventArgs e)
        {
        }

        /// <summary>
        /// Collects the chosen lord codes, with negative values meaning none, asks
        /// clsGen.GetCombination for their combinations and keeps those of two or more. Each one is
        /// permuted, and each permutation is searched as an ordered chain of levels, from maha
        /// down.
        /// </summary>
        private void searchCombination(int mdpl, int adpl, int pdpl, int sdpl)
        {
            List<int> indexes = new List<int>();
            if (mdpl >= 0)
            {
                indexes.Add(mdpl);
            }
            if (adpl >= 0)
            {
                indexes.Add(adpl);
            }
            if (pdpl >= 0)
            {
                indexes.Add(pdpl);
            }
            if (sdpl >= 0)
            {
                indexes.Add(sdpl);
            }

            int length = string.Join("", indexes).Length;
            List<string> combos = clsGen.GetCombination(indexes);

            // A single code cannot form a chain of at least maha and antar, so one-character
            // combinations are dropped.
            combos.RemoveAll(x => x.Length < 2);

            combos = combos.OrderBy(x => x.Length).ToList();
            List<dashaFound> df = new List<dashaFound>();
            for (int i = 0; i < combos.Count; i++)
            {
                string s = combos[i];
                List<string> lststr = clsGen.perumation(s);
                for (int k = 0; k < lststr.Count; k++)
                {
                    string s1 = lststr[k];
                    int a = s1.Length;
                    // Each character is read as one lord code, so every code must be a single
                    // digit. Example: "275" calls CombPrtyAntarDasha1(2, 7, 5).
                    if (a == 4)
                    {
                        df.AddRange(CombSooksham1(
                            Convert.ToInt32(s1[0].ToString()),
                            Convert.ToInt32(s1[1].ToString()),
                            Convert.ToInt32(s1[2].ToString()),
                            Convert.ToInt32(s1[3].ToString())));
                    }
                    else if (a == 3)
                    {
                        df.AddRange(CombPrtyAntarDasha1(
                           Convert.ToInt32(s1[0].ToString()),
                           Convert.ToInt32(s1[1].ToString()),
                           Convert.ToInt32(s1[2].ToString())));
                    }
                    else if (a == 2)
                    {
                        df.AddRange(CombAntarDasha1(Convert.ToInt32(s1[0].ToString()), Convert.ToInt32(s1[1].ToString())));
                    }
                }
            }

            // Results with fewer levels, and so shorter names, come first.
            df = df.OrderBy(c => c.Plname.Length).ToList();

            // The JSON round trip turns the list into a new ObservableCollection for the popup's
            // list.
            string json = JsonConvert.SerializeObject(df);
            popup.lstdasha = JsonConvert.DeserializeObject<ObservableCollection<dashaFound>>(json);
        }
        /// <summary>
        /// A negative maha code means any maha, so all nine codes are tried, giving one result per
        /// maha.
        /// </summary>
        private List<dashaFound> CombAntarDasha1(int index, int index2)
        {
            List<dashaFound> lstdasha = new List<dashaFound>();
            List<int> indexes = new List<int>();
            if (index >= 0)
            {
                indexes.Add(index);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    indexes.Add(i);
                }
            }

            foreach (int j in indexes)
            {
                lstdasha.Add(CombAntarDasha(j, index2));
            }

            return lstdasha;
        }
        /// <summary>
        /// Negative maha or antar codes expand to all nine values each, so one call can yield up to
        /// 81 results.
        /// </summary>
        private List<dashaFound> CombPrtyAntarDasha1(int index1, int index2, int index3)
        {
            List<dashaFound> lstdasha = new List<dashaFound>();
            string[,,,] pad = pratyantarDasha;
            int count1 = pad.GetLength(1);
            List<int> indexes = new List<int>();
            if (index1 >= 0)
            {
                indexes.Add(index1);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    indexes.Add(i);
                }
            }

            List<int> indexes1 = new List<int>();
            if (index2 >= 0)
            {
                indexes1.Add(index2);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    indexes1.Add(i);
                }
            }

            foreach (int i in indexes)
            {
                foreach (int j in indexes1)
                {
                    lstdasha.Add(CombPrtyAntarDasha(i, j, index3));
                }
            }


            return lstdasha;
        }
        /// <summary>
        /// Each negative code among the first three expands to all nine values, giving up to 729
        /// results.
        /// </summary>
        private List<dashaFound> CombSooksham1(int index1, int index2, int index3, int index4)
        {
            List<dashaFound> lstdasha = new List<dashaFound>();
            string[,,,,] sookDt = sookshamDasha;
            int count1 = sookDt.GetLength(1);
            List<int> indexes = new List<int>();
            if (index1 >= 0)
            {
                indexes.Add(index1);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    indexes.Add(i);
                }
            }
            List<int> indexes1 = new List<int>();
            if (index2 >= 0)
            {
                indexes1.Add(index2);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    indexes1.Add(i);
                }
            }
            List<int> indexes2 = new List<int>();
            if (index3 >= 0)
            {
                indexes2.Add(index3);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    indexes2.Add(i);
                }
            }

            foreach (int i in indexes)
            {
                foreach (int j in indexes1)
                {
                    foreach (int k in indexes2)
                    {
                        lstdasha.Add(CombSooksham(i, j, k, index4));
                    }
                }
            }
            return lstdasha;
        }

        /// <summary>
        /// Finds the maha row by lord, then returns the first antar whose lord matches index2's,
        /// named as maha and antar lords joined by "-". It returns null when no antar lord matches.
        /// </summary>
        private dashaFound CombAntarDasha(int index, int index2)
        {
            string[,,] ad = antarDasha;
            int count1 = ad.GetLength(1);
            int planetIndex = getDashaPLName(index);

            for (int i = 0; i < 9; i++)
            {
                int plindex = getDashaPLName(Convert.ToInt16(mahaDasha[i, 0]));
                if (planetIndex == plindex)
                {
                    index = i;
                    break;
                }

            }

            // As in PlotAntarDasha, a maha in row 0 gives "-" as its start.
            string startDate = index == 0 ? "-" : Convert.ToDateTime(mahaDasha[index - 1, 1]).ToString("dd-MM-yyyy");
            int dashaPlIndex = getDashaPLName(index2);
            for (int i = 0; i < count1; i++)
            {
                int index1 = getDashaPLName(Convert.ToInt16(ad[index, i, 0]));
                // The start is saved before startDate advances, so on a match the saved start and
                // the advanced end bound the found antar.
                string startdate = startDate;
                startDate = Convert.ToDateTime(ad[index, i, 1]).ToString("dd-MM-yyyy");
                if (index1 == dashaPlIndex)
                {
                    return new dashaFound() { Plname = PlNames[planetIndex] + "-" + PlNames[index1], StartDt = startdate, endDt = startDate };

                }

            }
            return null;
        }
        /// <summary>
        /// Locates the maha and antar rows by lord as PlotPrtyAntarDasha does, then returns the
        /// first pratyantar whose lord matches index3's, with three lord names in Plname, or null
        /// if none match.
        /// </summary>
        private dashaFound CombPrtyAntarDasha(int index1, int index2, int index3)
        {
            string[,,,] pad = pratyantarDasha;
            int count1 = pad.GetLength(1);
            int planetIndex = getDashaPLName(index1);
            int dashaPlIndex = getDashaPLName(index2); ;

            for (int i = 0; i < 9; i++)
            {
                int plindex = getDashaPLName(Convert.ToInt16(mahaDasha[i, 0]));
                if (planetIndex == plindex)
                {
                    index1 = i;
                    break;
                }

            }
            for (int i = 0; i < 9; i++)
            {
                int plindex = getDashaPLName(Convert.ToInt16(antarDasha[index1, i, 0]));
                if (dashaPlIndex == plindex)
                {
                    index2 = i;
                    break;
                }

            }

            string startDate = AstroClass.Dasavimyogini.PeriodStart(mahaDasha, antarDasha, pratyantarDasha, index1, index2);
            int planetIndex1 = getDashaPLName(index3);
            for (int i = 0; i < count1; i++)
            {
                int index4 = getDashaPLName(Convert.ToInt16(pad[index1, index2, i, 0]));
                string stdate = startDate;
                startDate = Convert.ToDateTime(pad[index1, index2, i, 1]).ToString("dd-MM-yyyy");
                if (index4 == planetIndex1)
                {
                    dashaFound df = new dashaFound();
                    df.Plname = PlNames[planetIndex] + "-" + PlNames[dashaPlIndex] + "-" + PlNames[planetIndex1];
                    df.StartDt = stdate;
                    df.endDt = startDate;
                    return df;
                }

            }
            return null;
        }
        /// <summary>
        /// Resolves maha, antar and pratyantar rows by lord, each within the one before it, then
        /// returns the first sookshma period whose lord matches index4's, with four names in
        /// Plname, or null if none match.
        /// </summary>
        private dashaFound CombSooksham(int index1, int index2, int index3, int index4)
        {


            string[,,,,] sookDt = sookshamDasha;

            int planetIndex = getDashaPLName(index1);
            int dashaPlIndex = getDashaPLName(index2);
            int pratyantarDashaIndex = getDashaPLName(index3);
            int sookshmDashaIndex = getDashaPLName(index4);
            int count1 = sookDt.GetLength(1);

            for (int i = 0; i < 9; i++)
            {
                int plindex = getDashaPLName(Convert.ToInt16(mahaDasha[i, 0]));
                if (planetIndex == plindex)
                {
                    index1 = i;
                    break;
                }

            }
            for (int i = 0; i < 9; i++)
            {
                int plindex = getDashaPLName(Convert.ToInt16(antarDasha[index1, i, 0]));
                if (dashaPlIndex == plindex)
                {
                    index2 = i;
                    break;
                }

            }
            for (int i = 0; i < 9; i++)
            {
                int plindex = getDashaPLName(Convert.ToInt16(pratyantarDasha[index1, index2, i, 0]));
                if (pratyantarDashaIndex == plindex)
                {
                    index3 = i;
                    break;
                }

            }
            // PeriodStart with index3 as pd gives the pratyantar's start, which is also the start
            // of its first sookshma period.
            string startDate = AstroClass.Dasavimyogini.PeriodStart(mahaDasha, antarDasha, pratyantarDasha, index1, index2, index3);
            for (int i = 0; i < count1; i++)
            {
                int plindex1 = getDashaPLName(Convert.ToInt16(sookshamDasha[index1, index2, index3, i, 0]));
                string stdate = startDate;
                startDate = Convert.ToDateTime(sookshamDasha[index1, index2, index3, i, 1]).ToString("dd-MM-yyyy");
                if (plindex1 == sookshmDashaIndex)
                {
                    dashaFound df = new dashaFound();
                    df.Plname = PlNames[planetIndex] + "-"
                            + PlNames[dashaPlIndex] + "-"
                            + PlNames[pratyantarDashaIndex] + "-"
                            + PlNames[sookshmDashaIndex];
                    df.StartDt = stdate;
                    df.endDt = startDate;
                    return df;
                }

            }
            return null;
        }
    }
}
