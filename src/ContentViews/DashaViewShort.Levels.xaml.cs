/*
 * Turns search hits and label taps into the deeper dasha tables and builds the list of combination
 * hits. It turns a tapped hit into a date search at the hit's level, plots pratyantar and sookshma
 * tables for chosen planets, drills down when a maha or antar label is tapped, and runs the
 * combination search. The plot and search methods map planet indices to row positions by matching
 * each level's planet through getDashaPLName. They then take their first start date from
 * AstroClass.Dasavimyogini.PeriodStart or from the previous period's end. searchCombination feeds
 * permutations of the chosen planets to the Comb* searches. Their "-"-joined Plname and start and
 * end dates are what Popup_SearchTappedDasha later reads back to pick the level and the date.
 */
using birthData.Gen_Classes;
using birthData.Popups;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews
{
    public partial class DashaViewShort : ContentView
    {
        /// <summary>
        /// The tapped item is a dashaFound from searchCombination, and its Plname holds two, three
        /// or four names joined by "-". That count picks the level: 2 names give antar (0), 3 give
        /// pratyantar (1), and any other count gives sookshma (2). Old rectangles and KP panels are
        /// cleared first. The date then searched is an hour inside the hit's start, which keeps it
        /// off the boundary it shares with the previous period.
        /// </summary>
        private void Popup_SearchTappedDasha(object sender, EventArgs e)
        {
            addremoveRectangle(0, true);
            ClearstackChilderns();
            var item = (e as ItemTappedEventArgs).Item;
            dashaFound d = item as dashaFound;
            string[] plnames = d.Plname.Split('-');
            if (plnames.Count() == 2)
            {
                currentPlottedDasha = 0;
            }
            else if (plnames.Count() == 3)
            {
                currentPlottedDasha = 1;
            }
            else
            {
                currentPlottedDasha = 2;
            }
               
            // "-" marks a period that starts with the first maha dasha, whose start is not shown: the hour before its end is searched instead
            searchbyDate(d.StartDt == "-" ? clsGen.converttoDatetime(d.endDt).AddHours(-1) : clsGen.converttoDatetime(d.StartDt).AddHours(1));

        }
        /// <summary>
        /// Forwards the popup's four planet choices to searchCombination, where a negative value
        /// counts as no choice.
        /// </summary>
        void searchCombinational(object sender, EventArgs e)
        {
            searchCombination(popup.plindex1, popup.plindex2, popup.plindex3, popup.plindex4);
        }
        /// <summary>
        /// Plots the pratyantar table for maha planet index1 and antar planet index2, highlighting
        /// the row whose planet is index3's. The two loops overwrite index1 and index2 with the row
        /// positions of the matching maha and of the matching antar within it. If no planet
        /// matches, the value passed in is kept and used as a row. The first row starts at
        /// PeriodStart for those positions, and each later row starts at the previous row's end.
        /// </summary>
        void PlotPrtyAntarDasha(int index1, int index2, int index3)
        {
            colAD.Width = 25;
            colPD.Width = 25;
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            setHeading(3);
            string[,,,] da = pratyantarDasha;
            int rows = da.GetLength(1);
            int pMd = getDashaPLName(index1);
            int pad = getDashaPLName(index2);
            for (int i = 0; i < 9; i++)
            {
                int exEnd = getDashaPLName(Convert.ToInt16(mahaDasha[i, 0]));
                if (pMd == exEnd)
                {
                    index1 = i;
                    break;
                }
            }
            for (int i = 0; i < 9; i++)
            {
                int exEnd = getDashaPLName(Convert.ToInt16(antarDasha[index1, i, 0]));
                if (pad == exEnd)
                {
                    index2 = i;
                    break;
                }
            }
            string dobe = AstroClass.Dasavimyogini.PeriodStart(mahaDasha, antarDasha, pratyantarDasha, index1, index2);
            int pPD = getDashaPLName(index3);
            for (int i = 0; i < rows; i++)
            {
                FindtbAndSetText("MD" + (i + 1), GetPlnameWithSignification(pMd, "stakMD" + (i + 1)), true, true);
                FindtbAndSetText("AD" + (i + 1), GetPlnameWithSignification(pad, "stakAD" + (i + 1)), true, true);
                int pad2 = getDashaPLName(Convert.ToInt16(da[index1, index2, i, 0]));
                FindtbAndSetText("PD" + (i + 1), GetPlnameWithSignification(pad2, "stakPD" + (i + 1)), true, true);
                if (pad2 == pPD)
                {
                    highlightRow(i + 1);
                }
                string dobs = dobe;
                dobe = Convert.ToDateTime(da[index1, index2, i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(dobs, dobe, i + 1);
                HeighlightCurrent(dobs, dobe, i + 1);
                FindtbAndSetText("End" + (i + 1), dobe);
            }
        }

        /// <summary>
        /// Works like PlotPrtyAntarDasha one level deeper. Three loops turn index1 to index3 into
        /// maha, antar and pratyantar row positions. The sookshma rows of that pratyantar are then
        /// listed with MD, AD and PD fixed, and the row matching index4's planet is highlighted.
        /// </summary>
        void PlotSooksham(int index1, int index2, int index3, int index4)
        {
            colAD.Width = 25;
            colPD.Width = 25;
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;

            int pMD = getDashaPLName(index1);
            int pAD = getDashaPLName(index2);
            int pPD = getDashaPLName(index3);
            int pSD = getDashaPLName(index4);
            int rows = sookshamDasha.GetLength(1);
            for (int i = 0; i < 9; i++)
            {
                int ta = getDashaPLName(Convert.ToInt16(mahaDasha[i, 0]));
                if (pMD == ta)
                {
                    index1 = i;
                    break;
                }
            }
            for (int i = 0; i < 9; i++)
            {
                int ta = getDashaPLName(Convert.ToInt16(antarDasha[index1, i, 0]));
                if (pAD == ta)
                {
                    index2 = i;
                    break;
                }
            }
            for (int i = 0; i < 9; i++)
            {
                int ta = getDashaPLName(Convert.ToInt16(pratyantarDasha[index1, index2, i, 0]));
                if (pPD == ta)
                {
                    index3 = i;
                    break;
                }
            }
            string dobe = AstroClass.Dasavimyogini.PeriodStart(mahaDasha, antarDasha, pratyantarDasha, index1, index2, index3);

            for (int i = 0; i < rows; i++)
            {
                FindtbAndSetText("MD" + (i + 1), GetPlnameWithSignification(pMD, "stakMD" + (i + 1)), true, true);
                FindtbAndSetText("AD" + (i + 1), GetPlnameWithSignification(pAD, "stakAD" + (i + 1)), true, true);
                FindtbAndSetText("PD" + (i + 1), GetPlnameWithSignification(pPD, "stakPD" + (i + 1)), true, true);
                int pad2 = getDashaPLName(Convert.ToInt16(sookshamDasha[index1, index2, index3, i, 0]));
                FindtbAndSetText("SD" + (i + 1), GetPlnameWithSignification(pad2, "stakSD" + (i + 1)), true, true);
                if (pad2 == pSD)
                {
                    highlightRow(i + 1);
                }
                string dobs = dobe;
                dobe = Convert.ToDateTime(sookshamDasha[index1, index2, index3, i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(dobs, dobe, i + 1);
                HeighlightCurrent(dobs, dobe, i + 1);
                FindtbAndSetText("End" + (i + 1), dobe);
            }
        }
        /// <summary>
        /// The tapped label's ClassId is read as a row position, so it must be integer text. Only
        /// from the maha view (-1) does it become mdindex, moving the view to antar (0). From any
        /// deeper level the view returns to 0 with the cursors unchanged. indexDasha is set to 0
        /// just before the tests, so only currentPlottedDasha decides the branch.
        /// </summary>
        void MahaDasha_Tapped(Object sEnder, EventArgs e)
        {
            int aa = Convert.ToInt32((sEnder as Label).ClassId);
            indexDasha = 0;
            if (indexDasha == 0 && currentPlottedDasha==-1)
            {
                mdindex = aa;
                currentPlottedDasha = 0;
            }
            else if (indexDasha == 0 && currentPlottedDasha == 0)
            {
                 currentPlottedDasha = 0;
            }
            else if (indexDasha == 0 && currentPlottedDasha == 1)
            {
                currentPlottedDasha = 0;
            }
            else if (indexDasha == 0 && currentPlottedDasha == 2)
            {
                currentPlottedDasha = 0;
            }
            PlotDasha();
        }
        /// <summary>
        /// Mirrors MahaDasha_Tapped one level down. From level 0 the ClassId becomes antrindex and
        /// the view moves to 1, and from 1 or 2 the view goes to 1. From -1 nothing changes, but
        /// PlotDasha still runs.
        /// </summary>
        void AntarDasha_Tapped(Object sEnder, EventArgs e)
        {
            int aa = Convert.ToInt32((sEnder as Label).ClassId);
            indexDasha = 1;
            if (indexDasha == 1 && currentPlottedDasha == 0)
            {
                antrindex = aa;
                currentPlottedDasha = 1;
            }
            else if (indexDasha == 1 && currentPlottedDasha == 1)
            {
                currentPlottedDasha = 1;
            }
            else if (indexDasha == 1 && currentPlottedDasha == 2)
            {
                 currentPlottedDasha = 1;
            }
            PlotDasha();
        }
        void PrytAntarDasha_Tapped(Object sEnder, EventArgs e)
        {
         }

        void SookshamDasha_Tapped(Object sEnder, EventArgs e)
        {
         }

        /// <summary>
        /// Collects the chosen planet indices in maha, antar, pratyantar, sookshma order, skipping
        /// negatives, and has clsGen.GetCombination turn them into strings. Strings shorter than
        /// two characters are dropped. Each remaining string's permutations from clsGen.perumation
        /// are searched at the depth given by their length: 2 for antar, 3 for pratyantar, 4 for
        /// sookshma. Each character is parsed on its own, so every index must be one digit; for
        /// example, "25" becomes CombAntarDasha1(2, 5).
        /// </summary>
        void searchCombination(int mdpl, int adpl, int pdpl, int sdpl)
        {
            List<int> list = new List<int>();
            if (mdpl >= 0)
            {
                list.Add(mdpl);
            }
            if (adpl >= 0)
            {
                list.Add(adpl);
            }
            if (pdpl >= 0)
            {
                list.Add(pdpl);
            }
            if (sdpl >= 0)
            {
                list.Add(sdpl);
            }
            List<string> readytoRun = clsGen.GetCombination(list);
            readytoRun.RemoveAll(x => x.Length < 2);
            readytoRun = readytoRun.OrderBy(x => x.Length).ToList();
            List<dashaFound> finddasha = new List<dashaFound>();
            for (int i = 0; i < readytoRun.Count; i++)
            {
                List<string> perResults = clsGen.perumation(readytoRun[i]);
                for (int j = 0; j < perResults.Count; j++)
                {
                    string ss = perResults[j];
                    int len = ss.Length;
                    if (len == 4)
                    {
                        finddasha.AddRange(CombSooksham1(Convert.ToInt32(ss[0].ToString()), Convert.ToInt32(ss[1].ToString()), Convert.ToInt32(ss[2].ToString()), Convert.ToInt32(ss[3].ToString())));
                    }
                    else if (len == 3)
                    {
                        finddasha.AddRange(CombPrtyAntarDasha1(Convert.ToInt32(ss[0].ToString()), Convert.ToInt32(ss[1].ToString()), Convert.ToInt32(ss[2].ToString())));
                    }
                    else if (len == 2)
                    {
                        finddasha.AddRange(CombAntarDasha1(Convert.ToInt32(ss[0].ToString()), Convert.ToInt32(ss[1].ToString())));
                    }
                }
            }

            // Hits are sorted by name length, so shorter chains come first. The JSON round trip
            // gives the popup a new ObservableCollection of copied dashaFound objects, not the
            // list built here.
            finddasha = finddasha.OrderBy(c => c.Plname.Length).ToList();
            string jsonString = JsonConvert.SerializeObject(finddasha);
            popup.lstdasha = JsonConvert.DeserializeObject<ObservableCollection<dashaFound>>(jsonString);
        }

        /// <summary>
        /// A negative maha index stands for each of the nine planets 0 to 8, while the antar planet
        /// stays fixed. Each maha adds one CombAntarDasha result, null included when no antar
        /// matches.
        /// </summary>
        List<dashaFound> CombAntarDasha1(int index,int index2)
        {
            List<dashaFound> list = new List<dashaFound>();
            List<int> workingPlanets = new List<int>();
            if (index >= 0)
            {
                workingPlanets.Add(index);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    workingPlanets.Add(i);
                }
            }
            foreach (var md in workingPlanets)
             {
                list.Add(CombAntarDasha(md, index2));
            }
            return list;
        }
        /// <summary>
        /// Expands a negative maha or antar index into all nine planets and searches every pair
        /// with the fixed pratyantar planet. For example, (-1, 4, 7) gives 9 searches and (-1, -1,
        /// 7) gives 81.
        /// </summary>
        List<dashaFound> CombPrtyAntarDasha1(int index1, int index2, int index3)
        {
            List<dashaFound> list = new List<dashaFound>();
            List<int> workingPlanets = new List<int>();
            if (index1 >= 0)
            {
                workingPlanets.Add(index1);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    workingPlanets.Add(i);
                }
            }
            List<int> workingPlanets1 = new List<int>();
            if (index2 >= 0)
            {
                workingPlanets1.Add(index2);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    workingPlanets1.Add(i);
                }
            }
            foreach (var md in workingPlanets)
            {
                foreach (var ad in workingPlanets1)
                {
                    list.Add(CombPrtyAntarDasha(md, ad, index3));
                }
            }
            return list;
        }
        /// <summary>
        /// Applies the same expansion over the three leading levels, so up to 9 x 9 x 9 = 729
        /// CombSooksham calls, with the sookshma planet fixed.
        /// </summary>
        List<dashaFound> CombSooksham1(int index1, int index2,int index3, int index4)
        {
            List<dashaFound> list = new List<dashaFound>();
            List<int> workingPlanets = new List<int>();
            if (index1 >= 0)
            {
                workingPlanets.Add(index1);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    workingPlanets.Add(i);
                }
            }  List<int> workingPlanets1 = new List<int>();
            if (index2 >= 0)
            {
                workingPlanets1.Add(index2);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    workingPlanets1.Add(i);
                }
            }
            List<int> workingPlanets2 = new List<int>();
            if (index3 >= 0)
            {
                workingPlanets2.Add(index3);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    workingPlanets2.Add(i);
                }
            }
            foreach (var md in workingPlanets)
            {
                foreach (var ad in workingPlanets1)
                {
                    foreach (var pd in workingPlanets2)
                    {
                        list.Add(CombSooksham(md, ad, pd,index4));
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Finds the antar of planet index2 inside the maha of planet index. It returns a
        /// dashaFound named "maha-antar" with the antar's start and end, or null when no antar row
        /// has that planet. The date chain begins at "-" for the first maha, else at the previous
        /// maha's end. Each row's end becomes the next row's start, so the returned start is the
        /// previous antar's end.
        /// </summary>
        dashaFound CombAntarDasha(int index, int index2)
        {
            string[,,] da = antarDasha;
            int rows = da.GetLength(1);
            int pMd = getDashaPLName(index);

            for (int i = 0; i < 9; i++)
            {
                int exEnd = getDashaPLName(Convert.ToInt16(mahaDasha[i, 0]));
                if (pMd == exEnd)
                {
                    index = i;
                    break;
                }
            }
            string dobe = index == 0 ? "-" : Convert.ToDateTime(mahaDasha[index - 1, 1]).ToString("dd-MM-yyyy");
            int pad = getDashaPLName(index2);
            for (int i = 0; i < rows; i++)
            {
                int pad2 = getDashaPLName(Convert.ToInt16(da[index, i, 0]));
                string dobs = dobe;
                dobe = Convert.ToDateTime(da[index, i, 1]).ToString("dd-MM-yyyy");
                if (pad2 == pad)
                {
                     return new dashaFound() { Plname = PlNames[pMd] + "-" + PlNames[pad2], StartDt = dobs, endDt = dobe } ;
                 }

            }

            return null;
        }
        /// <summary>
        /// Runs the same search one level deeper. The maha and antar rows are located by planet,
        /// and the chain starts at PeriodStart for them. The first pratyantar whose planet matches
        /// index3's is returned as "maha-antar-pratyantar", or null if none matches.
        /// </summary>
        dashaFound CombPrtyAntarDasha(int index1, int index2, int index3)
        {
            string[,,,] da = pratyantarDasha;
            int rows = da.GetLength(1);
            int pMd = getDashaPLName(index1);
            int pad = getDashaPLName(index2);
            for (int i = 0; i < 9; i++)
            {
                int exEnd = getDashaPLName(Convert.ToInt16(mahaDasha[i, 0]));
                if (pMd == exEnd)
                {
                    index1 = i;
                    break;
                }
            }
            for (int i = 0; i < 9; i++)
            {
                int exEnd = getDashaPLName(Convert.ToInt16(antarDasha[index1, i, 0]));
                if (pad == exEnd)
                {
                    index2 = i;
                    break;
                }
            }
            string dobe = AstroClass.Dasavimyogini.PeriodStart(mahaDasha, antarDasha, pratyantarDasha, index1, index2);
            int pPD = getDashaPLName(index3);
            for (int i = 0; i < rows; i++)
            {
                int pad2 = getDashaPLName(Convert.ToInt16(da[index1, index2, i, 0]));
                string dobs = dobe;
                dobe = Convert.ToDateTime(da[index1, index2, i, 1]).ToString("dd-MM-yyyy");

                if (pad2 == pPD)
                {
                    dashaFound d = new dashaFound();
                    d.Plname = PlNames[pMd] + "-" + PlNames[pad] + "-" + PlNames[pPD];
                    d.StartDt = dobs;
                    d.endDt = dobe;
                    return d;
                }
            }
            return null;
        }
        /// <summary>
        /// Three lookups fix the maha, antar and pratyantar rows. The first sookshma row with
        /// index4's planet is then returned under a four-name Plname, which Popup_SearchTappedDasha
        /// counts to select level 2.
        /// </summary>
        dashaFound CombSooksham(int index1, int index2, int index3,int index4)
        {
            string[,,,,] da = sookshamDasha;
            int pMD = getDashaPLName(index1);
            int pAD = getDashaPLName(index2);
            int pPD = getDashaPLName(index3);
            int pSD = getDashaPLName(index4);
            int rows = da.GetLength(1);
            for (int i = 0; i < 9; i++)
            {
                int ta = getDashaPLName(Convert.ToInt16(mahaDasha[i, 0]));
                if (pMD == ta)
                {
                    index1 = i;
                    break;
                }
            }
            for (int i = 0; i < 9; i++)
            {
                int ta = getDashaPLName(Convert.ToInt16(antarDasha[index1, i, 0]));
                if (pAD == ta)
                {
                    index2 = i;
                    break;
                }
            }
            for (int i = 0; i < 9; i++)
            {
                int ta = getDashaPLName(Convert.ToInt16(pratyantarDasha[index1, index2, i, 0]));
                if (pPD == ta)
                {
                    index3 = i;
                    break;
                }
            }
            var dobe = AstroClass.Dasavimyogini.PeriodStart(mahaDasha, antarDasha, pratyantarDasha, index1, index2, index3);

            for (int i = 0; i < rows; i++)
            {
                int pad2 = getDashaPLName(Convert.ToInt16(da[index1, index2, index3, i, 0]));
                string dobs = dobe;
                dobe = Convert.ToDateTime(da[index1, index2, index3, i, 1]).ToString("dd-MM-yyyy");
                if (pad2 == pSD)
                {
                    var x = new dashaFound();
                    x.Plname = PlNames[pMD] + "-" + PlNames[pAD] + "-" + PlNames[pPD]+ "-" + PlNames[pSD];
                          
                    x.StartDt = dobs;
                    x.endDt = dobe;
                    return x;
                }

            }

            return null;
        }

    }
}
