/*
 * Checks the app's astrology and numerology helpers against values worked by hand, with no phone
 * session; longitudes are degrees from 0 Aries and sub-lord positions are arc seconds. One test
 * switches the static DefaultLanguage and puts English back in a finally block, which relies on
 * the assembly's switch that turns off parallel test runs.
 */
using System.Collections.Generic;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using Xunit;

namespace birthData.Tests
{
    /// <summary>The app's own rules that the chart and numerology jobs rest on.</summary>
    public class AstroRulesTests
    {
        [Theory]
        [InlineData(0, 1)]
        [InlineData(29.99, 1)]
        [InlineData(30, 2)]
        [InlineData(359.99, 12)]
        public void SignChangesEveryThirtyDegrees(double longitude, int sign) =>
            Assert.Equal(sign, clsAstroCalc.GetRashiNum(longitude));

        /// <summary>
        /// A nakshatra spans 360/27 = 13.333° and a pada 3.333°: 45 lies 5° into nakshatra 4, which
        /// starts at 40, so it is in pada 2.
        /// </summary>
        [Theory]
        [InlineData(13.33, 1, 4)]
        [InlineData(13.34, 2, 1)]
        [InlineData(45, 4, 2)]
        [InlineData(359.99, 27, 4)]
        public void NakshatraAndPadaSplitTheZodiacIn27And108(double longitude, int nakshatra, int pada)
        {
            Assert.Equal(nakshatra, clsAstroCalc.GetNakNum(longitude));
            Assert.Equal(pada, clsAstroCalc.GetPad(longitude));
        }

        /// <summary>
        /// 350 is sign 12 and 10 is sign 1, so counting from the ascendant's sign wraps to house 2;
        /// 100 and 200 are signs 4 and 7, which gives house 4.
        /// </summary>
        [Theory]
        [InlineData(100, 200, 4)]
        [InlineData(350, 10, 2)]
        [InlineData(15, 5, 1)]
        public void HouseCountsWholeSignsFromTheAscendant(double ascendant, double planet, int house) =>
            Assert.Equal(house, clsAstroCalc.GetHouseOfPlanet(ascendant, planet));

        /// <summary>
        /// Ashwini's 48000 arc seconds split into dasha shares of 120 years, starting from Ketu:
        /// Ketu's 7/120 is 2800, Jupiter's share ends at 33600, and Saturn's 7600 runs to 41200,
        /// which holds 36000; 48000 opens Bharani, whose first sub is Venus.
        /// </summary>
        [Theory]
        [InlineData(0, "Ketu")]
        [InlineData(2799, "Ketu")]
        [InlineData(2800, "Venus")]
        [InlineData(36000, "Saturn")]
        [InlineData(48000, "Venus")]
        public void SubLordWalksTheNineSpansFromTheNakshatraLord(double arcSeconds, string lord) =>
            Assert.Equal(lord, clsAstroCalc.SubLORD(arcSeconds), ignoreCase: true);

        /// <summary>
        /// 96030 is 30 arc seconds past 26°40', where Krittika begins.
        /// </summary>
        [Theory]
        [InlineData(100, "KET")]       // Ashwini's first sub-sub span (Ketu's own, 0 to 163)
        [InlineData(36000, "KET")]     // 10 Aries: the span starting at 35881
        [InlineData(47500, "SAT")]     // Ashwini's last span (46922 to its end)
        [InlineData(96030, "SUN")]     // Krittika's first span, whose rows run on into Taurus
        public void SubSubLordIsTheSpanHoldingThePosition(double arcSeconds, string lord) =>
            Assert.Equal(lord, clsAstroCalc.SubSUbLord(arcSeconds));

        [Theory]
        [InlineData(5, 359, "COM")]    // 6 degrees apart across 0 Aries
        [InlineData(200, 359, "")]
        public void CombustTakesTheShortArcToTheSun(double mercury, double sun, string combust) =>
            Assert.Equal(combust, clsAstroCalc.getCOM("Mercury", mercury, sun));

        /// <summary>
        /// 3 h 30 min is 3.5 h, and times 15 that is 52.5° = 52°30'; 82°45' is 82.75°, and over 15
        /// that is 5.5167 h = 5 h 31 min.
        /// </summary>
        [Theory]
        [InlineData("3.30", false, "52.30E")]    // 30 minutes, not 29.999...
        [InlineData("82.45E", true, "5.31")]     // 31 minutes, not 30.999...
        public void ZoneAndLongitudeConvertWholeMinutes(string zone, bool toTime, string converted) =>
            Assert.Equal(converted, clsAstroCalc.GetZoneConverted(zone, toTime));

        [Fact]
        public void HindiNakshatraNamesTellUttaraFromPurvaBhadrapada()
        {
            try
            {
                Models.clsAppSettings.DefaultLanguage = Models.language.Hindi;
                Assert.NotEqual(clsAstroCalc.getNakNames()[24], clsAstroCalc.getNakNames()[25]);
                Assert.NotEqual(clsAstroCalc.getNakNamesFull()[24], clsAstroCalc.getNakNamesFull()[25]);
            }
            finally
            {
                // Restores the static language even when an assertion fails, so later tests see
                // English names.
                Models.clsAppSettings.DefaultLanguage = Models.language.English;
            }
        }

        [Fact]
        public void NakshatraLordOfEveryNinthNakshatraIsMercury()
        {
            // Ashlesha (9th) and Revati (27th) are ruled by Mercury, Ashwini (1st) by Ketu.
            Assert.Equal(clsAstroCalc.NakshatraLord(110), clsAstroCalc.NakshatraLord(350));
            // 110 lies in nakshatra 9 (106.67° to 120°) and 350 in 27; 5 is in nakshatra 1 and 125
            // in 10 (120° to 133.33°), nine places on, so that pair shares a lord.
            Assert.NotEqual(clsAstroCalc.NakshatraLord(110), clsAstroCalc.NakshatraLord(5));
            Assert.Equal(clsAstroCalc.NakshatraLord(5), clsAstroCalc.NakshatraLord(125));
        }

        /// <summary>
        /// Gives one row per house, numbered from 1 in the order given, holding the sign number and
        /// the planet codes as text.
        /// </summary>
        private static List<Dictionary<string, string>> Chart(params (string planets, int rashi)[] houses)
        {
            var chart = new List<Dictionary<string, string>>();
            for (var i = 0; i < houses.Length; i++)
                chart.Add(new Dictionary<string, string> { ["House"] = (i + 1).ToString(), ["Rashi"] = houses[i].rashi.ToString(), ["Planets"] = houses[i].planets });
            return chart;
        }

        [Fact]
        public void DrishtiOfMarsJupiterAndSaturnReachTheirSpecialHouses()
        {
            var chart = Chart(("3", 1), ("", 2), ("", 3), ("", 4), ("5", 5), ("", 6), ("", 7), ("", 8), ("", 9), ("7", 10), ("", 11), ("", 12));
            Assert.Equal(new[] { 7, 4, 8 }, clsSignificators.getDrishtiHouse("3", chart));
            // Planet 5 in house 5 reaches its 7th (11), 5th (9) and 9th, which wraps to 1; planet
            // 7 in house 10 likewise gives 4, 12 and then 7.
            Assert.Equal(new[] { 11, 9, 1 }, clsSignificators.getDrishtiHouse("5", chart));
            Assert.Equal(new[] { 4, 12, 7 }, clsSignificators.getDrishtiHouse("7", chart));
            // the Sun is found in house 4, not in the earlier house that holds planet 10
            chart = Chart(("10", 1), ("", 2), ("", 3), ("1", 4), ("", 5), ("", 6), ("", 7), ("", 8), ("", 9), ("", 10), ("", 11), ("", 12));
            Assert.Equal(10, clsSignificators.getDrishtiHouse("1", chart)[0]);
        }

        [Fact]
        public void KaalSarpHoldsWhenAllPlanetsLieOnEitherSideOfTheNodes()
        {
            // slots: 1 ascendant, 2-8 Sun to Saturn, 9 Rahu, 10 Ketu; the planets lie on the arc
            // from Rahu at 300 past 0 to Ketu at 120
            var pp = new double[] { 0, 10, 310, 320, 340, 10, 40, 80, 100, 300, 120 };
            Assert.True(new clsPredictions().getKaalSarp(pp).ContainsKey("Prediction"));
            // Moving slot 8 to 200 puts it outside the arc from 300 through 0 to 120, so no
            // prediction is returned.
            pp[8] = 200;
            Assert.False(new clsPredictions().getKaalSarp(pp).ContainsKey("Prediction"));
        }

        [Fact]
        public void NumbersReduceToOneDigit()
        {
            Assert.Equal(7, clsNumerology.getSingleDigitNo(1987));
            // 1+2+0+3+1+9+8+5 = 29, then 2+9 = 11, then 1+1 = 2; the slashes add nothing.
            Assert.Equal(2, clsNumerology.calNumberTotal("12/03/1985"));
        }

        [Fact]
        public void NameNumberFollowsTheChosenLetterTable()
        {
            // F is 6 in the Pythagorean table and 8 in the Chaldean one; O is 6 and 7.
            Assert.Equal("9", clsNumerology.getNameNum("FOO", false, false));
            // With true as the second argument the Chaldean table gives 8+7+7 = 22, then 4; the
            // line above gives 6+6+6 = 18, then 9.
            Assert.Equal("4", clsNumerology.getNameNum("FOO", true, false));
        }
    }
}
