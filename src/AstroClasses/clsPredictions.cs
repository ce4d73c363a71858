/*
 * Holds astrology lookup data and builds prediction results as strings and JSON for display.
 * getKaalSarp takes an array of positions and tests whether every other planet falls on one side
 * of the Rahu and Ketu positions. It returns a dictionary with localized verdict texts and a
 * per-planet grid. When the test passes, the dictionary also gets a named description that
 * getpredictionText picks from lstkaalsarppred. getGemsPrediction takes the rashi of pp[1] and the
 * rashi four and eight places on, and pairs each with a gem from RashilordNumFromRashi's result.
 * getDailyPredictionres posts stored birth data to a web service and keeps the returned text in
 * the application's properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using birthData.Models;
using Xamarin.Forms;
using Newtonsoft.Json;

namespace birthData.AstroClasses
{
    /// <summary>
    /// Mixes static members with instance members. The name-syllable table, the gem tables,
    /// getGemsPrediction and getDailyPredictionres are static. getKaalSarp, getpredictionText and
    /// lstkaalsarppred are instance members, so Kaal Sarp results need an object while the other
    /// methods can be called on the class itself. Every new instance builds its own copy of
    /// lstkaalsarppred.
    /// </summary>
    public class clsPredictions
    {
        /// <summary>
        /// Static table shared by every caller, with every field stored as a string, so filters
        /// must compare text: rashino "10", not the number 10. Rows are grouped by rashino from 1
        /// to 12, with the gender "m" rows before the "f" rows in each group. Each row ties a
        /// syllable in engcharacter to a nakshatrano, and one nakshatrano can span two groups:
        /// nakshatrano "3" has Aa under rashino "1" and Ee, Oo and Jha under rashino "2". Syllables
        /// also repeat across groups, such as Dee under rashino "4" and "12", so engcharacter alone
        /// does not identify a row.
        /// </summary>
        public static List<nakbyname> lstNakByNames = new List<nakbyname>
        {
            new nakbyname(){ID="1",rashino="1",gender="m",nakshatrano="1",engcharacter="Chu"},
            new nakbyname(){ID="2",rashino="1",gender="m",nakshatrano="1",engcharacter="Che"},
            new nakbyname(){ID="3",rashino="1",gender="m",nakshatrano="1",engcharacter="Cho"},
            new nakbyname(){ID="4",rashino="1",gender="m",nakshatrano="1",engcharacter="Laa"},
            new nakbyname(){ID="5",rashino="1",gender="m",nakshatrano="2",engcharacter="Lee"},
            new nakbyname(){ID="6",rashino="1",gender="m",nakshatrano="2",engcharacter="loo"},
            new nakbyname(){ID="7",rashino="1",gender="m",nakshatrano="2",engcharacter="Le"},
            new nakbyname(){ID="8",rashino="1",gender="m",nakshatrano="2",engcharacter="Lo"},
            new nakbyname(){ID="9",rashino="1",gender="m",nakshatrano="3",engcharacter="Aa"},
            new nakbyname(){ID="10",rashino="1",gender="f",nakshatrano="1",engcharacter="Chu"},
            new nakbyname(){ID="11",rashino="1",gender="f",nakshatrano="1",engcharacter="Che"},
            new nakbyname(){ID="12",rashino="1",gender="f",nakshatrano="1",engcharacter="Cho"},
            new nakbyname(){ID="13",rashino="1",gender="f",nakshatrano="2",engcharacter="Laa"},
            new nakbyname(){ID="14",rashino="1",gender="f",nakshatrano="2",engcharacter="loo"},
            new nakbyname(){ID="15",rashino="1",gender="f",nakshatrano="2",engcharacter="Le"},
            new nakbyname(){ID="16",rashino="1",gender="f",nakshatrano="2",engcharacter="Lo"},
            new nakbyname(){ID="17",rashino="1",gender="f",nakshatrano="3",engcharacter="Aa"},
            new nakbyname(){ID="18",rashino="2",gender="m",nakshatrano="3",engcharacter="Ee"},
            new nakbyname(){ID="19",rashino="2",gender="m",nakshatrano="3",engcharacter="Oo"},
            new nakbyname(){ID="20",rashino="2",gender="m",nakshatrano="3",engcharacter="Jha"},
            new nakbyname(){ID="21",rashino="2",gender="m",nakshatrano="4",engcharacter="O"},
            new nakbyname(){ID="22",rashino="2",gender="m",nakshatrano="4",engcharacter="Vaa"},
            new nakbyname(){ID="23",rashino="2",gender="m",nakshatrano="4",engcharacter="Vee"},
            new nakbyname(){ID="24",rashino="2",gender="m",nakshatrano="4",engcharacter="Voo"},
            new nakbyname(){ID="25",rashino="2",gender="m",nakshatrano="5",engcharacter="Ve"},
            new nakbyname(){ID="26",rashino="2",gender="m",nakshatrano="5",engcharacter="Vo"},
            new nakbyname(){ID="27",rashino="2",gender="f",nakshatrano="3",engcharacter="Ee"},
            new nakbyname(){ID="28",rashino="2",gender="f",nakshatrano="3",engcharacter="Oo"},
            new nakbyname(){ID="29",rashino="2",gender="f",nakshatrano="3",engcharacter="Jha"},
            new nakbyname(){ID="30",rashino="2",gender="f",nakshatrano="4",engcharacter="O"},
            new nakbyname(){ID="31",rashino="2",gender="f",nakshatrano="4",engcharacter="Vaa"},
            new nakbyname(){ID="32",rashino="2",gender="f",nakshatrano="4",engcharacter="Vee"},
            new nakbyname(){ID="33",rashino="2",gender="f",nakshatrano="4",engcharacter="Voo"},
            new nakbyname(){ID="34",rashino="2",gender="f",nakshatrano="5",engcharacter="Ve"},
            new nakbyname(){ID="35",rashino="2",gender="f",nakshatrano="5",engcharacter="Vo"},
            new nakbyname(){ID="36",rashino="3",gender="m",nakshatrano="5",engcharacter="Kaa"},
            new nakbyname(){ID="37",rashino="3",gender="m",nakshatrano="5",engcharacter="Kee"},
            new nakbyname(){ID="38",rashino="3",gender="m",nakshatrano="6",engcharacter="Koo"},
            new nakbyname(){ID="39",rashino="3",gender="m",nakshatrano="6",engcharacter="Gha"},
            new nakbyname(){ID="40",rashino="3",gender="m",nakshatrano="6",engcharacter="Dhra"},
            new nakbyname(){ID="41",rashino="3",gender="m",nakshatrano="6",engcharacter="Chha"},
            new nakbyname(){ID="42",rashino="3",gender="m",nakshatrano="7",engcharacter="Ke"},
            new nakbyname(){ID="43",rashino="3",gender="m",nakshatrano="7",engcharacter="Ko"},
            new nakbyname(){ID="44",rashino="3",gender="m",nakshatrano="7",engcharacter="Ha"},
            new nakbyname(){ID="45",rashino="3",gender="f",nakshatrano="5",engcharacter="Kaa"},
            new nakbyname(){ID="46",rashino="3",gender="f",nakshatrano="5",engcharacter="Kee"},
            new nakbyname(){ID="47",rashino="3",gender="f",nakshatrano="6",engcharacter="Koo"},
            new nakbyname(){ID="48",rashino="3",gender="f",nakshatrano="6",engcharacter="Gha"},
            new nakbyname(){ID="49",rashino="3",gender="f",nakshatrano="6",engcharacter="Dhra"},
            new nakbyname(){ID="50",rashino="3",gender="f",nakshatrano="6",engcharacter="Chha"},
            new nakbyname(){ID="51",rashino="3",gender="f",nakshatrano="7",engcharacter="Ke"},
            new nakbyname(){ID="52",rashino="3",gender="f",nakshatrano="7",engcharacter="Ko"},
            new nakbyname(){ID="53",rashino="3",gender="f",nakshatrano="7",engcharacter="Ha"},
            new nakbyname(){ID="54",rashino="4",gender="m",nakshatrano="7",engcharacter="Hee"},
            new nakbyname(){ID="55",rashino="4",gender="m",nakshatrano="8",engcharacter="Hoo"},
            new nakbyname(){ID="56",rashino="4",gender="m",nakshatrano="8",engcharacter="He"},
            new nakbyname(){ID="57",rashino="4",gender="m",nakshatrano="8",engcharacter="Ho"},
            new nakbyname(){ID="58",rashino="4",gender="m",nakshatrano="8",engcharacter="Da"},
            new nakbyname(){ID="59",rashino="4",gender="m",nakshatrano="9",engcharacter="Dee"},
            new nakbyname(){ID="60",rashino="4",gender="m",nakshatrano="9",engcharacter="Doo"},
            new nakbyname(){ID="61",rashino="4",gender="m",nakshatrano="9",engcharacter="De"},
            new nakbyname(){ID="62",rashino="4",gender="m",nakshatrano="9",engcharacter="Do"},
            new nakbyname(){ID="63",rashino="4",gender="f",nakshatrano="7",engcharacter="Hee"},
            new nakbyname(){ID="64",rashino="4",gender="f",nakshatrano="8",engcharacter="Hoo"},
            new nakbyname(){ID="65",rashino="4",gender="f",nakshatrano="8",engcharacter="He"},
            new nakbyname(){ID="66",rashino="4",gender="f",nakshatrano="8",engcharacter="Ho"},
            new nakbyname(){ID="67",rashino="4",gender="f",nakshatrano="8",engcharacter="Da"},
            new nakbyname(){ID="68",rashino="4",gender="f",nakshatrano="9",engcharacter="Dee"},
            new nakbyname(){ID="69",rashino="4",gender="f",nakshatrano="9",engcharacter="Doo"},
            new nakbyname(){ID="70",rashino="4",gender="f",nakshatrano="9",engcharacter="De"},
            new nakbyname(){ID="71",rashino="4",gender="f",nakshatrano="9",engcharacter="Do"},
            new nakbyname(){ID="72",rashino="5",gender="m",nakshatrano="10",engcharacter="Maa"},
            new nakbyname(){ID="73",rashino="5",gender="m",nakshatrano="10",engcharacter="Mee"},
            new nakbyname(){ID="74",rashino="5",gender="m",nakshatrano="10",engcharacter="Moo"},
            new nakbyname(){ID="75",rashino="5",gender="m",nakshatrano="10",engcharacter="Me"},
            new nakbyname(){ID="76",rashino="5",gender="m",nakshatrano="11",engcharacter="Mo"},
            new nakbyname(){ID="77",rashino="5",gender="m",nakshatrano="11",engcharacter="Taa"},
            new nakbyname(){ID="78",rashino="5",gender="m",nakshatrano="11",engcharacter="Tee"},
            new nakbyname(){ID="79",rashino="5",gender="m",nakshatrano="11",engcharacter="Too"},
            new nakbyname(){ID="80",rashino="5",gender="m",nakshatrano="12",engcharacter="Te"},
            new nakbyname(){ID="81",rashino="5",gender="f",nakshatrano="10",engcharacter="Maa"},
            new nakbyname(){ID="82",rashino="5",gender="f",nakshatrano="10",engcharacter="Mee"},
            new nakbyname(){ID="83",rashino="5",gender="f",nakshatrano="10",engcharacter="Moo"},
            new nakbyname(){ID="84",rashino="5",gender="f",nakshatrano="10",engcharacter="Me"},
            new nakbyname(){ID="85",rashino="5",gender="f",nakshatrano="11",engcharacter="Mo"},
            new nakbyname(){ID="86",rashino="5",gender="f",nakshatrano="11",engcharacter="Taa"},
            new nakbyname(){ID="87",rashino="5",gender="f",nakshatrano="11",engcharacter="Tee"},
            new nakbyname(){ID="88",rashino="5",gender="f",nakshatrano="11",engcharacter="Too"},
            new nakbyname(){ID="89",rashino="5",gender="f",nakshatrano="12",engcharacter="Te"},
            new nakbyname(){ID="90",rashino="6",gender="m",nakshatrano="12",engcharacter="To"},
            new nakbyname(){ID="91",rashino="6",gender="m",nakshatrano="12",engcharacter="Paa"},
            new nakbyname(){ID="92",rashino="6",gender="m",nakshatrano="12",engcharacter="Pee"},
            new nakbyname(){ID="93",rashino="6",gender="m",nakshatrano="13",engcharacter="Poo"},
            new nakbyname(){ID="94",rashino="6",gender="m",nakshatrano="13",engcharacter="Sha"},
            new nakbyname(){ID="95",rashino="6",gender="m",nakshatrano="13",engcharacter="Nha"},
            new nakbyname(){ID="96",rashino="6",gender="m",nakshatrano="13",engcharacter="Tha"},
            new nakbyname(){ID="97",rashino="6",gender="m",nakshatrano="14",engcharacter="Pe"},
            new nakbyname(){ID="98",rashino="6",gender="m",nakshatrano="14",engcharacter="Po"},
            new nakbyname(){ID="99",rashino="6",gender="f",nakshatrano="12",engcharacter="To"},
            new nakbyname(){ID="100",rashino="6",gender="f",nakshatrano="12",engcharacter="Paa"},
            new nakbyname(){ID="101",rashino="6",gender="f",nakshatrano="12",engcharacter="Pee"},
            new nakbyname(){ID="102",rashino="6",gender="f",nakshatrano="13",engcharacter="Poo"},
            new nakbyname(){ID="103",rashino="6",gender="f",nakshatrano="13",engcharacter="Sha"},
            new nakbyname(){ID="104",rashino="6",gender="f",nakshatrano="13",engcharacter="Nha"},
            new nakbyname(){ID="105",rashino="6",gender="f",nakshatrano="13",engcharacter="Tha"},
            new nakbyname(){ID="106",rashino="6",gender="f",nakshatrano="14",engcharacter="Pe"},
            new nakbyname(){ID="107",rashino="6",gender="f",nakshatrano="14",engcharacter="Po"},
            new nakbyname(){ID="108",rashino="7",gender="m",nakshatrano="14",engcharacter="Ra"},
            new nakbyname(){ID="109",rashino="7",gender="m",nakshatrano="14",engcharacter="Ree"},
            new nakbyname(){ID="110",rashino="7",gender="m",nakshatrano="15",engcharacter="Roo"},
            new nakbyname(){ID="111",rashino="7",gender="m",nakshatrano="15",engcharacter="Re"},
            new nakbyname(){ID="112",rashino="7",gender="m",nakshatrano="15",engcharacter="Ro"},
            new nakbyname(){ID="113",rashino="7",gender="m",nakshatrano="15",engcharacter="Taa"},
            new nakbyname(){ID="114",rashino="7",gender="m",nakshatrano="16",engcharacter="Tee"},
            new nakbyname(){ID="115",rashino="7",gender="m",nakshatrano="16",engcharacter="Tu"},
            new nakbyname(){ID="116",rashino="7",gender="m",nakshatrano="16",engcharacter="Te"},
            new nakbyname(){ID="117",rashino="7",gender="f",nakshatrano="14",engcharacter="Ra"},
            new nakbyname(){ID="118",rashino="7",gender="f",nakshatrano="14",engcharacter="Ree"},
            new nakbyname(){ID="119",rashino="7",gender="f",nakshatrano="15",engcharacter="Roo"},
            new nakbyname(){ID="120",rashino="7",gender="f",nakshatrano="15",engcharacter="Re"},
            new nakbyname(){ID="121",rashino="7",gender="f",nakshatrano="15",engcharacter="Ro"},
            new nakbyname(){ID="123",rashino="7",gender="f",nakshatrano="15",engcharacter="Taa"},
            new nakbyname(){ID="124",rashino="7",gender="f",nakshatrano="16",engcharacter="Tee"},
            new nakbyname(){ID="125",rashino="7",gender="f",nakshatrano="16",engcharacter="Tu"},
            new nakbyname(){ID="126",rashino="7",gender="f",nakshatrano="16",engcharacter="Te"},
            new nakbyname(){ID="127",rashino="8",gender="m",nakshatrano="16",engcharacter="To"},
            new nakbyname(){ID="128",rashino="8",gender="m",nakshatrano="17",engcharacter="Naa"},
            new nakbyname(){ID="129",rashino="8",gender="m",nakshatrano="17",engcharacter="Nee"},
            new nakbyname(){ID="130",rashino="8",gender="m",nakshatrano="17",engcharacter="Noo"},
            new nakbyname(){ID="131",rashino="8",gender="m",nakshatrano="17",engcharacter="Ne"},
            new nakbyname(){ID="132",rashino="8",gender="m",nakshatrano="18",engcharacter="No"},
            new nakbyname(){ID="133",rashino="8",gender="m",nakshatrano="18",engcharacter="Yaa"},
            new nakbyname(){ID="134",rashino="8",gender="m",nakshatrano="18",engcharacter="Yee"},
            new nakbyname(){ID="135",rashino="8",gender="m",nakshatrano="18",engcharacter="Yu"},
            new nakbyname(){ID="136",rashino="8",gender="f",nakshatrano="16",engcharacter="To"},
            new nakbyname(){ID="137",rashino="8",gender="f",nakshatrano="17",engcharacter="Naa"},
            new nakbyname(){ID="138",rashino="8",gender="f",nakshatrano="17",engcharacter="Nee"},
            new nakbyname(){ID="139",rashino="8",gender="f",nakshatrano="17",engcharacter="Noo"},
            new nakbyname(){ID="140",rashino="8",gender="f",nakshatrano="17",engcharacter="Ne"},
            new nakbyname(){ID="141",rashino="8",gender="f",nakshatrano="18",engcharacter="No"},
            new nakbyname(){ID="142",rashino="8",gender="f",nakshatrano="18",engcharacter="Yaa"},
            new nakbyname(){ID="143",rashino="8",gender="f",nakshatrano="18",engcharacter="Yee"},
            new nakbyname(){ID="144",rashino="8",gender="f",nakshatrano="18",engcharacter="Yu"},
            new nakbyname(){ID="145",rashino="9",gender="m",nakshatrano="19",engcharacter="Ye"},
            new nakbyname(){ID="146",rashino="9",gender="m",nakshatrano="19",engcharacter="Yo"},
            new nakbyname(){ID="147",rashino="9",gender="m",nakshatrano="19",engcharacter="Bhaa"},
            new nakbyname(){ID="148",rashino="9",gender="m",nakshatrano="19",engcharacter="Bhee"},
            new nakbyname(){ID="149",rashino="9",gender="m",nakshatrano="20",engcharacter="Bhoo"},
            new nakbyname(){ID="150",rashino="9",gender="m",nakshatrano="20",engcharacter="Dhaa"},
            new nakbyname(){ID="151",rashino="9",gender="m",nakshatrano="20",engcharacter="Phaa"},
            new nakbyname(){ID="152",rashino="9",gender="m",nakshatrano="20",engcharacter="Dhaa"},
            new nakbyname(){ID="153",rashino="9",gender="m",nakshatrano="21",engcharacter="Bhe"},
            new nakbyname(){ID="154",rashino="9",gender="f",nakshatrano="19",engcharacter="Ye"},
            new nakbyname(){ID="155",rashino="9",gender="f",nakshatrano="19",engcharacter="Yo"},
            new nakbyname(){ID="156",rashino="9",gender="f",nakshatrano="19",engcharacter="Bhaa"},
            new nakbyname(){ID="157",rashino="9",gender="f",nakshatrano="19",engcharacter="Bhee"},
            new nakbyname(){ID="158",rashino="9",gender="f",nakshatrano="20",engcharacter="Bhoo"},
            new nakbyname(){ID="159",rashino="9",gender="f",nakshatrano="20",engcharacter="Dhaa"},
            new nakbyname(){ID="160",rashino="9",gender="f",nakshatrano="20",engcharacter="Phaa"},
            new nakbyname(){ID="161",rashino="9",gender="f",nakshatrano="20",engcharacter="Dhaa"},
            new nakbyname(){ID="162",rashino="9",gender="f",nakshatrano="21",engcharacter="Bhe"},
            new nakbyname(){ID="163",rashino="10",gender="m",nakshatrano="21",engcharacter="Bho"},
            new nakbyname(){ID="164",rashino="10",gender="m",nakshatrano="21",engcharacter="Jaa"},
            new nakbyname(){ID="165",rashino="10",gender="m",nakshatrano="21",engcharacter="Jee"},
            new nakbyname(){ID="166",rashino="10",gender="m",nakshatrano="22",engcharacter="Khee"},
            new nakbyname(){ID="167",rashino="10",gender="m",nakshatrano="22",engcharacter="Khoo"},
            new nakbyname(){ID="168",rashino="10",gender="m",nakshatrano="22",engcharacter="Khe"},
            new nakbyname(){ID="169",rashino="10",gender="m",nakshatrano="22",engcharacter="Kho"},
            new nakbyname(){ID="170",rashino="10",gender="m",nakshatrano="23",engcharacter="Gaa"},
            new nakbyname(){ID="171",rashino="10",gender="m",nakshatrano="23",engcharacter="Gee"},
            new nakbyname(){ID="172",rashino="10",gender="f",nakshatrano="21",engcharacter="Bho"},
            new nakbyname(){ID="173",rashino="10",gender="f",nakshatrano="21",engcharacter="Jaa"},
            new nakbyname(){ID="174",rashino="10",gender="f",nakshatrano="21",engcharacter="Jee"},
            new nakbyname(){ID="175",rashino="10",gender="f",nakshatrano="22",engcharacter="Khee"},
            new nakbyname(){ID="176",rashino="10",gender="f",nakshatrano="22",engcharacter="Khoo"},
            new nakbyname(){ID="177",rashino="10",gender="f",nakshatrano="22",engcharacter="Khe"},
            new nakbyname(){ID="178",rashino="10",gender="f",nakshatrano="22",engcharacter="Kho"},
            new nakbyname(){ID="179",rashino="10",gender="f",nakshatrano="23",engcharacter="Gaa"},
            new nakbyname(){ID="180",rashino="10",gender="f",nakshatrano="23",engcharacter="Gee"},
            new nakbyname(){ID="181",rashino="11",gender="m",nakshatrano="23",engcharacter="Goo"},
            new nakbyname(){ID="182",rashino="11",gender="m",nakshatrano="23",engcharacter="Ge"},
            new nakbyname(){ID="183",rashino="11",gender="m",nakshatrano="24",engcharacter="Go"},
            new nakbyname(){ID="184",rashino="11",gender="m",nakshatrano="24",engcharacter="Saa"},
            new nakbyname(){ID="185",rashino="11",gender="m",nakshatrano="24",engcharacter="See"},
            new nakbyname(){ID="186",rashino="11",gender="m",nakshatrano="24",engcharacter="Soo"},
            new nakbyname(){ID="187",rashino="11",gender="m",nakshatrano="25",engcharacter="Se"},
            new nakbyname(){ID="188",rashino="11",gender="m",nakshatrano="25",engcharacter="So"},
            new nakbyname(){ID="189",rashino="11",gender="m",nakshatrano="25",engcharacter="Daa"},
            new nakbyname(){ID="190",rashino="11",gender="f",nakshatrano="23",engcharacter="Goo"},
            new nakbyname(){ID="191",rashino="11",gender="f",nakshatrano="23",engcharacter="Ge"},
            new nakbyname(){ID="192",rashino="11",gender="f",nakshatrano="24",engcharacter="Go"},
            new nakbyname(){ID="193",rashino="11",gender="f",nakshatrano="24",engcharacter="Saa"},
            new nakbyname(){ID="194",rashino="11",gender="f",nakshatrano="24",engcharacter="See"},
            new nakbyname(){ID="195",rashino="11",gender="f",nakshatrano="24",engcharacter="Soo"},
            new nakbyname(){ID="196",rashino="11",gender="f",nakshatrano="25",engcharacter="Se"},
            new nakbyname(){ID="197",rashino="11",gender="f",nakshatrano="25",engcharacter="So"},
            new nakbyname(){ID="198",rashino="11",gender="f",nakshatrano="25",engcharacter="Daa"},
            new nakbyname(){ID="199",rashino="12",gender="m",nakshatrano="25",engcharacter="Dee"},
            new nakbyname(){ID="200",rashino="12",gender="m",nakshatrano="26",engcharacter="Doo"},
            new nakbyname(){ID="201",rashino="12",gender="m",nakshatrano="26",engcharacter="Tha"},
            new nakbyname(){ID="202",rashino="12",gender="m",nakshatrano="26",engcharacter="Jha"},
            new nakbyname(){ID="203",rashino="12",gender="m",nakshatrano="26",engcharacter="Na"},
            new nakbyname(){ID="204",rashino="12",gender="m",nakshatrano="27",engcharacter="De"},
            new nakbyname(){ID="205",rashino="12",gender="m",nakshatrano="27",engcharacter="Dau"},
            new nakbyname(){ID="206",rashino="12",gender="m",nakshatrano="27",engcharacter="Chaa"},
            new nakbyname(){ID="207",rashino="12",gender="m",nakshatrano="27",engcharacter="Chee"},
            new nakbyname(){ID="208",rashino="12",gender="f",nakshatrano="25",engcharacter="Dee"},
            new nakbyname(){ID="209",rashino="12",gender="f",nakshatrano="26",engcharacter="Doo"},
            new nakbyname(){ID="210",rashino="12",gender="f",nakshatrano="26",engcharacter="Tha"},
            new nakbyname(){ID="211",rashino="12",gender="f",nakshatrano="26",engcharacter="Jha"},
            new nakbyname(){ID="212",rashino="12",gender="f",nakshatrano="26",engcharacter="Na"},
            new nakbyname(){ID="213",rashino="12",gender="f",nakshatrano="27",engcharacter="De"},
            new nakbyname(){ID="214",rashino="12",gender="f",nakshatrano="27",engcharacter="Dau"},
            new nakbyname(){ID="215",rashino="12",gender="f",nakshatrano="27",engcharacter="Chaa"},
            new nakbyname(){ID="216",rashino="12",gender="f",nakshatrano="27",engcharacter="Chee"}
        };

        /// <summary>
        /// Expects temppp to hold at least eleven values. Index 1 is passed to GetHouseOfPlanet as
        /// its first argument, and indexes 2 to 10 are the nine positions tested and listed.
        /// Indexes 9 and 10 are also read as Rahu and Ketu. A shorter array throws
        /// IndexOutOfRangeException on the first read past its end. The returned dictionary always
        /// has Dosh, DoshGridHeading and PlanetPosition, and has Prediction only when the dosha
        /// test passes.
        /// </summary>
        public Dictionary<string, string> getKaalSarp(double[] temppp)
        {
            // Each key is added once with Add, so no duplicate-key exception can arise within one
            // call. Prediction and PlanetPosition hold JSON text, while Dosh and DoshGridHeading
            // hold plain sentences.
            Dictionary<string, string> dc = new Dictionary<string, string>();
            //gate ..position of rahu
            double rahu = temppp[9];
            // Both node values also end up inside plks below, since plks copies indexes 2 to 10.
            // The equality test in the loop is what keeps them out of the side check.
            double ketu = temppp[10];
            //place of all planets
            double[] plks = new double[9];

            for (int i = 1; i < 10; i++)
            {
                // Shifts by two: i = 1 copies temppp[2] into plks[0], and i = 9 copies temppp[10]
                // into plks[8]. As a result, temppp[0] and temppp[1] never enter the side test or
                // the grid.
                plks[i - 1] = temppp[i + 1];
            }

            // Descending order sets the row order of the PlanetPosition grid, highest position
            // first. It does not change the verdict. The loop only asks whether all non-node
            // planets share one side, and that holds or fails whatever the order.
            plks = plks.ToList().OrderByDescending(x => x).ToArray();
            // Starts false. If no planet differs from both node values, the loop sets nothing and
            // the result reads as no dosha.
            bool coundin = false;
            // Records which side of the axis the first tested planet lies on.
            bool? firstside = null;

            // Walks all nine sorted positions, but stops early at the first planet that lies on
            // the other arc from the first tested one.
            for (int i = 0; i < 9; i++)
            {
                // The test compares values, so it skips the Rahu and Ketu entries themselves. It
                // also skips any planet sitting exactly on either node position; such a planet
                // counts toward neither arc and cannot change the result.
                if (ketu != plks[i] && rahu != plks[i])
                {
                    // Inside means strictly between the two raw values, in either order. All
                    // planets must lie on the same arc, either inside or on the wrapping arc.
                    bool inside = (rahu > plks[i] && ketu < plks[i]) || (ketu > plks[i] && rahu < plks[i]);
                    // Example with rahu 100 and ketu 280: planets at 250, 200 and 120 each give
                    // inside = true, so firstside becomes true and coundin stays true. A fourth
                    // planet at 50 gives inside = false, which does not match firstside, so the
                    // else branch clears coundin and stops. Swapping the values to rahu 280 and
                    // ketu 100 gives the same answers, since inside accepts either order.
                    if (firstside == null || firstside == inside)
                    {
                        // After the first pass, the value written here always equals the one
                        // already held, so repeating the assignment changes nothing.
                        firstside = inside;
                        coundin = true;
                    }
                    else
                    {
                        coundin = false;
                        // One planet on the other arc settles the answer. Breaking here stops a
                        // later planet from setting coundin back to true.
                        break;
                    }
                }

            }

            // Only a passing test adds the named description. Without it the Prediction key is
            // absent rather than empty, so readers of the dictionary must check for the key before
            // using it.
            if (coundin)
            {
                // Both houses come from GetHouseOfPlanet, with temppp[1] as the first argument and
                // the node's own position as the second. They are computed only inside this branch
                // because getpredictionText is their only user.
                int rahuhouse = clsAstroCalc.GetHouseOfPlanet(temppp[1], rahu);
                int ketuhouse = clsAstroCalc.GetHouseOfPlanet(temppp[1], ketu);

                // The value is a JSON array of two strings: the yoga name first and the
                // description in the current language second. If DefaultLanguage is none of the
                // three languages getpredictionText handles, the second element is written as
                // null.
                dc.Add("Prediction", Newtonsoft.Json.JsonConvert.SerializeObject(getpredictionText(rahuhouse, ketuhouse)));
            }


            // Starts empty and stays empty when DefaultLanguage is none of English, Hindi or
            // Marathi. In that case the Dosh entry is an empty string rather than a missing key.
            string dosh = "";
            // The language is read when getKaalSarp runs, so the texts follow the setting at call
            // time, not the setting when the instance was created.
            if (clsAppSettings.DefaultLanguage == language.English)
            {
                dosh = (coundin == true) ? "Kaalsarp Dosha is present in your horoscope as all planets are between Rahu-Ketu Axis" : "Some planets are beyond Rahu - Ketu Axis.Hence Kaalsarp Dosha is not found in your horoscope";
            }
            else if (clsAppSettings.DefaultLanguage == language.Hindi)
            {
                dosh = (coundin == true) ? "कालसर्प दोष आपकी कुंडली में मौजूद है क्योंकि सभी ग्रह राहु-केतु अक्ष के बीच हैं" : "कुछ ग्रह राहु-केतु अक्ष से परे हैं। इसलिए आपकी कुंडली में कालसर्प दोष नहीं है";
            }
            else if (clsAppSettings.DefaultLanguage == language.Marathi)
            {
                dosh = (coundin == true) ? "कालसर्प दोष तुमच्या कुंडलीत उपस्थित आहे कारण सर्व ग्रह राहू-केतु अक्ष यांच्यात आहेत " : "काही ग्रह राहू-केतु अक्षांच्या पलीकडे आहेत. म्हणून कालसर्प दोष तुमच्या कुंडलीत आढळत नाही";
            }


            // Built by the same language checks as dosh, and likewise left empty for any other
            // language.
            string doshhead = "";
            // In English the heading repeats the full Dosh sentence word for word, while the Hindi
            // and Marathi branches below use texts shorter than their Dosh messages.
            if (clsAppSettings.DefaultLanguage == language.English)
            {
                doshhead = (coundin == true) ? "Kaalsarp Dosha is present in your horoscope as all planets are between Rahu-Ketu Axis" : "Some planets are beyond Rahu - Ketu Axis.Hence Kaalsarp Dosha is not found in your horoscope";
            }
            else if (clsAppSettings.DefaultLanguage == language.Hindi)
            {
                doshhead = (coundin == true) ? "सभी ग्रह राहु-केतु अक्ष के बीच हैं" : "कुछ ग्रह राहु-केतु अक्ष से बाहर हैं";
            }
            else if (clsAppSettings.DefaultLanguage == language.Marathi)
            {
                doshhead = (coundin == true) ? "सर्व ग्रह राहू-केतु अक्ष यांच्यात आहेत  " : "काही ग्रह राहू-केतु अक्षांपासून बाहेर आहेत";
            }

            // Dosh carries the full verdict sentence, and DoshGridHeading, added next, carries the
            // heading shown above the planet grid.
            dc.Add("Dosh", dosh);
            dc.Add("DoshGridHeading", doshhead);
            // Nine rows, one per position in plks, each with four string columns. The columns are
            // the zero-based rashi number, the position's index in temppp minus one, the text from
            // toDegMt, and the scaled value padded to four digits.
            string[,] gridplan = new string[9, 4];
            // Fills rows in plks order, so row s holds the s-th highest position, not the planet
            // stored at index s of temppp.
            for (int s = 0; s < 9; s++)
            {
                double val = plks[s];
                // GetRashiNum's result is lowered by one so the column holds a zero-based number;
                // a result of 1 is stored as "0".
                gridplan[s, 0] = (clsAstroCalc.GetRashiNum(val) - 1).ToString();
                // The source index is recovered from the value alone. Array.IndexOf compares
                // doubles for exact equality and returns the first match, so distinct values
                // copied from temppp give indexes 2 to 10. Two planets with the same position both
                // get the lower index. A value equal to temppp[0] or temppp[1] yields index 0 or
                // 1.
                int inds = Array.IndexOf(temppp, val);
                // Subtracting one maps source indexes 2 to 10 onto 1 to 9. For distinct positions,
                // the Rahu row (index 9) therefore shows "8" and the Ketu row (index 10) shows
                // "9".
                gridplan[s, 1] = (inds - 1).ToString();
                gridplan[s, 2] = clsAstroCalc.toDegMt(val, 0);
                // The custom format "0000" rounds val * 12000 to a whole number and pads it to at
                // least four digits, without cutting longer results. For example, 0.05 gives 600
                // and the text "0600", while 1.25 gives "15000".
                gridplan[s, 3] = string.Format("{0:0000}", (val * 12000));
            }

            // Json.NET writes the two-dimensional array as nine nested four-element arrays,
            // keeping the row order set by the sort.
            dc.Add("PlanetPosition", Newtonsoft.Json.JsonConvert.SerializeObject(gridplan));
            return dc;
        }

        /// <summary>
        /// Turns a Rahu and Ketu house pair into a two-element array: the yoga name and its
        /// localized description, taken from lstkaalsarppred. getKaalSarp calls it only after the
        /// dosha test passes, with houses from GetHouseOfPlanet.
        /// </summary>
        private string[] getpredictionText(int rahuhouse, int ketuhouse)
        {
            // Fixed at two slots. Slot 1 stays null when DefaultLanguage matches none of the three
            // branches below.
            string[] strarr = new string[2];
            // FirstOrDefault returns the first entry, in list order, that satisfies the lambda.
            // Each ketuhouse value from 1 to 12 occurs once in lstkaalsarppred, so a Ketu house in
            // that range has exactly one entry with that ketuhouse.
            kaalsarpprediction predic = lstkaalsarppred.FirstOrDefault(x => x.ketuhouse == ketuhouse && rahuhouse == rahuhouse);
            // kaalsarpname is the same text in every language, so only slot 1 depends on the
            // language setting.
            strarr[0] = predic.kaalsarpname;

            if (clsAppSettings.DefaultLanguage == language.English)
            {
                strarr[1] = predic.descriptioengn;
            }
            else if (clsAppSettings.DefaultLanguage == language.Hindi)
            {
                strarr[1] = predic.descriptiohin;
            }
            else if (clsAppSettings.DefaultLanguage == language.Marathi)
            {
                // The entry with Rahu in house 7 and Ketu in house 1 sets no Marathi text, so
                // Marathi falls back to the English text for it.
                strarr[1] = predic.descriptioemar ?? predic.descriptioengn;
            }

            return strarr;
        }

        /// <summary>
        /// Holds the same nine positions as plGEM, with Hindi names for six of them and Coral,
        /// Emerald and Cat's eye left in English.
        /// </summary>
        private static string[] plGEMHin = new string[] { "माणिक", "मोती", "Coral", "Emerald", "पीला नीलम", "हीरा", "नीलमणि", "गोमेद", "Cat's eye" };
        /// <summary>
        /// Indexed by the number from RashilordNumFromRashi minus one, so a result of 1 selects
        /// Ruby and a result of 9 selects Cat's eye.
        /// </summary>
        private static string[] plGEM = new string[] { "Ruby", "Pearl", "Coral", "Emerald", "Yellow-Saphhire", "Diamond", "Blue-Saphhire", "Gomed", "Cat's eye" };
        /// <summary>
        /// Read with the same index as plGEM, so entry k here is shown beside gem k. The two arrays
        /// must keep the same order for each gem to stay paired with its text.
        /// </summary>
        private static string[] plGEMres = new string[] { "Earnings, Good Health, Vitality", "Earning, Good health, Personality, prosperity", "Avoids accident, Fame, Comforts , plannings",
            "Earnings, Wealth, Marital bliss, removes disrelish", "Wealth, Avoids accident , better luck, higher studies", "possession of riches, good fortune, brings robustness",
            "Comforts, Conquer enemies, family dignity ", "Power, Fame, Comforts"};

        /// <summary>
        /// Takes the rashi number a of pp[1] and the numbers four and eight places on from it.
        /// Returns a 3 by 3 grid with one row per rashi, in that order. The columns hold the number
        /// from RashilordNumFromRashi, the zero-based rashi number, and the gem name and benefit
        /// text joined by an underscore.
        /// </summary>
        public static string[,] getGemsPrediction(double[] pp)
        {
            // The wrapping steps below assume a lies from 1 to 12, because each subtracts 12 only
            // once.
            int a = clsAstroCalc.GetRashiNum(pp[1]);
            // Wraps past 12 back to the start: a = 9 gives 13, which is lowered to 1.
            int b = a + 4;
            if (b > 12)
            {
                b = b - 12;
            }

            // Uses the same wrap as b. For example, a = 9 gives 17, lowered to 5. With a = 4 the
            // sum is 12, which stays 12 because the test is strictly greater than 12.
            int c = a + 8;
            if (c > 12)
            {
                c = c - 12;
            }

            // Each of the three rashi numbers is mapped separately. The grid code below subtracts
            // one from each result before indexing plGEM and plGEMres.
            int plnumba = clsAstroCalc.RashilordNumFromRashi(a);
            // Named plnumc but computed from b, and used only in row 1.
            int plnumc = clsAstroCalc.RashilordNumFromRashi(b);
            // Named plnumd but computed from c, and used only in row 2.
            int plnumd = clsAstroCalc.RashilordNumFromRashi(c);

            // Rows 0, 1 and 2 hold the results for a, b and c in that order.
            string[,] lstrd = new string[3, 3];
            // Column 0 keeps the raw number from RashilordNumFromRashi, while column 2 uses the
            // same number minus one as the array index.
            lstrd[0, 0] = plnumba.ToString();
            // Stored zero-based, like the rashi column of getKaalSarp's grid, so rashi 12 appears
            // as "11".
            lstrd[0, 1] = (a - 1).ToString();
            // Gem name and benefit text share one cell, joined by "_". Neither plGEM nor plGEMres
            // contains an underscore, so splitting the cell at the underscore recovers both parts.
            lstrd[0, 2] = plGEM[plnumba - 1] + "_" + plGEMres[plnumba - 1];

            // Row 1 repeats the layout of row 0 for rashi b and the number plnumc.
            lstrd[1, 0] = plnumc.ToString();
            lstrd[1, 1] = (b - 1).ToString();

            lstrd[1, 2] = plGEM[plnumc - 1] + "_" + plGEMres[plnumc - 1];

            // Row 2 repeats the same layout for rashi c and the number plnumd.
            lstrd[2, 0] = plnumd.ToString();
            lstrd[2, 1] = (c - 1).ToString();
            lstrd[2, 2] = plGEM[plnumd - 1] + "_" + plGEMres[plnumd - 1];

            // Builds a new array on every call; the static gem tables are only read here, never
            // changed.
            return lstrd;
        }

        /// <summary>
        /// Fetches the day's prediction text over HTTP and stores it in
        /// Application.Current.Properties under DailyPrediction. It returns nothing, so callers
        /// read the result from that dictionary after the call completes.
        /// </summary>
        public static void getDailyPredictionres()
        {

            // The request body is the bdshort object from getNumeroData, serialized to JSON on the
            // next line.
            bdshort bdDet = Gen_Classes.clsGen.getNumeroData();
            string jsonString = JsonConvert.SerializeObject(bdDet);
            // DateTime.Now gives the device's local date, so the day sent follows the local
            // calendar. Day, month and year go into the query string without zero padding; day 5
            // is sent as 5, not 05.
            DateTime transtDate = DateTime.Now;
            // webResponsePost receives the JSON body and the full address, and the string it
            // returns is parsed on the next line.
            string resp = clsApi.webResponsePost(jsonString, "http://predictions.example/numero/getDailypred?tdate=" + transtDate.Day.ToString() + "&tmonth=" + transtDate.Month.ToString() + "&tyear=" + transtDate.Year.ToString());
            // The response must be a JSON object whose entries can be read as strings and that
            // includes a DailyPrediction entry.
            Dictionary<string, string> obj_res = JsonConvert.DeserializeObject<Dictionary<string, string>>(resp);
            // The dictionary indexer throws KeyNotFoundException when the response lacks
            // DailyPrediction. In that case the assignment never runs, and any value stored
            // earlier under that key stays in place.
            Application.Current.Properties["DailyPrediction"] = obj_res["DailyPrediction"];
        }


        #region kaaalperdictions
        /// <summary>
        /// The instance list that getpredictionText searches. Entries run by ketuhouse from 7 to 12
        /// and then from 1 to 6, and each value from 1 to 12 appears once, which keeps the
        /// ketuhouse lookup to a single match. Each entry carries the yoga name plus English, Hindi
        /// and Marathi descriptions. Within those descriptions, paragraphs are separated by
        /// "\r\n\r\n".
        /// </summary>
        private List<kaalsarpprediction> lstkaalsarppred = new List<kaalsarpprediction>

        {
        new kaalsarpprediction(){rahuhosue=1,ketuhouse=7,kaalsarpname="Anant",descriptioengn= "This type of kaal sarp dosha is formed when Rahu is in Ascendant (Lagna) or 1st house and Ketu is placed in seventh house. This yoga has ill impacts on the personality of the person. It makes him a short-tempered and treacherous person. He will not have much inclination towards cleanliness and will have bad habits. He will be devoid of good health and respect in the society.\r\n\r\nThis is also called as Vipareeta Kaal Sarp Yoga (Opposite Kaal Sarp Yoga). This yoga has the power to give extra expansion to the native. It is bad for married life especially. Natives with this particular yoga get married late in life.\r\n\r\nThis yoga has ill impacts on the personality of the person. It makes him a short-tempered and treacherous person. He will not have much inclination towards cleanliness and will have bad habits. He will be devoid of good health and respect in the society. It will have adverse impacts on the marriage and concerned person will not have much satisfaction in marital relation. He will not have support from his partners in business and colleagues in profession.",descriptiohin=" इस प्रकार का कालसर्प दोष तब बनता है जब राहु लग्न (लग्न) या पहले घर में हो और केतु सप्तम में हो। इस योग का प्रभाव व्यक्ति के व्यक्तित्व पर पड़ता है। यह उसे एक क्रोधी और विश्वासघाती व्यक्ति बनाता है। उसका स्वच्छता के प्रति अधिक झुकाव नहीं होगा और उसमें बुरी आदतें होंगी। वह समाज में अच्छे स्वास्थ्य और सम्मान से रहित होगा।.\r\n\r\n इसे विपरीत काल सर्प योग (विपरीत काल सर्प योग) भी कहा जाता है। यह योग जातक को अतिरिक्त विस्तार देने की शक्ति रखता है। खासकर दांपत्य जीवन के लिए बुरा है। इस विशेष योग वाले जातकों का विवाह देर से होता है।\r\n\r\n इस योग का व्यक्ति के व्यक्तित्व पर बुरा प्रभाव पड़ता है। यह उसे एक क्रोधी और विश्वासघाती व्यक्ति बनाता है। उसका स्वच्छता के प्रति अधिक झुकाव नहीं होगा और उसमें बुरी आदतें होंगी। वह समाज में अच्छे स्वास्थ्य और सम्मान से रहित होगा। वैवाहिक संबंधों का विवाह और संबंधित पर प्रतिकूल प्रभाव पड़ेगा। उसे अपने व्यापारिक भागीदारों और पेशे में सहयोगियों का समर्थन नहीं मिलेगा।",descriptioemar="जेव्हा राहू आरोही (लग्न) किंवा 1 ला घरात असतो आणि केतू सातव्या घरात असतो तेव्हा अशा प्रकारचे काल सरप दोष तयार होतो. या योगाचा व्यक्तीच्या व्यक्तिमत्त्वावर दुष्परिणाम होतो. यामुळे तो अल्प स्वभाव आणि कपटी व्यक्ती बनतो. त्याला स्वच्छतेकडे जास्त कल नाही आणि त्याला वाईट सवयी लागतील. तो समाजातील चांगल्या आरोग्यापासून आणि सन्मानापासून मुक्त असेल. \r\n\r\n यास विपरिता काळ सर्प योग (काल सर्प योगा विरुद्ध) देखील म्हणतात. या योगामध्ये मूळला अतिरिक्त विस्तार देण्याची शक्ती आहे. विशेषत: विवाहित जीवनासाठी हे वाईट आहे. या विशिष्ट योगासह मूळचे लोक आयुष्यात उशीरा लग्न करतात. \r\n\r\n या योगाचा व्यक्तीच्या व्यक्तिमत्त्वावर वाईट परिणाम होतो. यामुळे तो अल्प स्वभाव आणि कपटी व्यक्ती बनतो. त्याला स्वच्छतेकडे जास्त कल नाही आणि त्याला वाईट सवयी लागतील. तो समाजात चांगले आरोग्य आणि आदर विरहित असेल. वैवाहिक संबंध विवाहावर आणि चिंतेत विपरीत परिणाम होतील. त्याला व्यवसायातील भागीदार आणि व्यवसायातील सहकारी यांचेकडून समर्थन मिळणार नाही.",},



        new kaalsarpprediction(){rahuhosue=2,ketuhouse=8,kaalsarpname="Kulik",

        descriptioengn= "Rahu occupies the second house and Ketu the eighth house…, and then Kulik Kaal Sarp yoga arises. This arrangement is awful for health. The probability of losses and accidents is high for natives having this combination in their horoscopes. This is bad for economic prosperity too. The subject is bothered on account of an insecure financial standing.\r\n\r\nThis type of kaal sarp dosha is formed when Rahu is in Second house or house of money or dhan bhava and Ketu is placed in eighth house. This yoga will give ill impacts in earning and saving the money. He will have bad communication skills and will have no control on his tongue and in the process will hurt many persons and make them his enemies. He will be prone to accidents and surgery. He can have unnatural death from poison, accident, snake-bite or suicide.",
        descriptiohin= "राहु दूसरे भाव में और केतु अष्टम भाव में… और फिर कुलिक कालसर्प योग उत्पन्न होता है। यह व्यवस्था स्वास्थ्य के लिए घातक है। जिन जातकों की कुंडली में यह युति होती है, उनके लिए हानि और दुर्घटना की संभावना अधिक होती है। यह आर्थिक समृद्धि के लिए भी बुरा है। असुरक्षित वित्तीय स्थिति के कारण विषय परेशान है। यह योग आपको धन कमाने और बचाने में दुष्प्रभाव देगा। उसके पास खराब संचार कौशल है और उसकी जीभ पर कोई नियंत्रण नहीं है और इस प्रक्रिया में कई लोगों को चोट पहुंचाएगा और उन्हें अपना दुश्मन बना देगा। वह दुर्घटनाओं और सर्जरी के लिए प्रवण होगा। उसकी जहर, दुर्घटना, सांप के काटने या आत्महत्या से अप्राकृतिक मृत्यु हो सकती है।", descriptioemar="राहूने दुसरे घर आणि केतूने आठवे घर व्यापले ... आणि त्यानंतर कुलिक काळ सरप योग उद्भवला. ही व्यवस्था आरोग्यासाठी अत्यंत वाईट आहे. त्यांच्या कुंडलीत हा संयोग असणा native्या स्थानिकांना नुकसान व अपघाताची शक्यता जास्त असते. आर्थिक समृद्धीसाठीही हे वाईट आहे. असुरक्षित आर्थिक स्थितीमुळे हा विषय चिंताग्रस्त आहे. हा योग तुम्हाला पैसे मिळवून देण्यात आणि बचत करण्यात वाईट परिणाम देईल. त्याच्याकडे संप्रेषण करण्याचे कौशल्य खराब आहे आणि त्याच्या जिभेवर कोणतेही नियंत्रण नाही आणि प्रक्रियेत बरेच लोक दुखापत करतील आणि त्यांना त्याचे शत्रू बनतील. त्याला अपघात व शस्त्रक्रिया होण्याची शक्यता असते. त्याला विष, अपघात, सर्पदंश किंवा आत्महत्या यामुळे अनैसर्गिक मृत्यू होऊ शकतो."},

        new kaalsarpprediction(){rahuhosue=3,ketuhouse=9,kaalsarpname="Vasukhi",descriptioengn= "This type of kaal sarp dosha is formed when Rahu is in third house or house of courage, younger siblings and efforts and Ketu is placed in ninth house or house of luck and dharma. \r\n\r\nThis yoga will make the person timid and person will not have much courage and valor. He will have bad relations with younger siblings and they will not support him even in the hour of need. He will have lesser influential friend who will be cheats.\r\n\r\nThe native is weighed down with evils related to job and trading. The person will have less support of luck. He will face hurdles and breaks in many important events of his life. He will be a follower of religion of foreigners and will leave or will have less interest in his own dharma.",
        descriptiohin= "इस प्रकार का कालसर्प दोष तब बनता है जब राहु तीसरे घर या साहस, छोटे भाई-बहनों और प्रयासों के घर में हो और केतु नौवें घर या भाग्य और धर्म के घर में हो।\r\n\r\nयह योग व्यक्ति को डरपोक बना देगा और व्यक्ति में अधिक साहस और वीरता नहीं होगी। छोटे भाई-बहनों के साथ उसके खराब संबंध होंगे और वे जरूरत की घड़ी में भी उसका साथ नहीं देंगे। उसके पास कम प्रभावशाली मित्र होगा जो धोखेबाज होगा।\r\n\r\nजातक को नौकरी और व्यापार से संबंधित बुराइयों से तौला जाता है। जिस जातक को भाग्य का साथ कम मिलेगा। उसे अपने जीवन की कई महत्वपूर्ण घटनाओं में बाधाओं और विराम का सामना करना पड़ेगा। वह विदेशियों के धर्म का अनुयायी होगा और अपने धर्म को छोड़ देगा या कम दिलचस्पी लेगा।", descriptioemar="जेव्हा राहू तिसर्\u200Dया घरात किंवा धाडसी, लहान भावंडे आणि प्रयत्नात राहतो तेव्हा केतू नवव्या घरात किंवा नशिबाच्या आणि धर्माच्या घरात स्थित असतो. yoga \r\n\r\n या योगामुळे व्यक्ती भयभीत होईल आणि त्या व्यक्तीत जास्त धैर्य व शौर्य नसेल. धाकट्या भावंडांशी त्याचे वाईट संबंध असतील आणि आवश्यक वेळी तेही त्याचा पाठिंबा देणार नाहीत. फसवणूक करणारा त्याच्याकडे कमी प्रभावशाली मित्र असेल. \r\n\r\n मूळचा नोकरी आणि व्यापाराशी संबंधित असलेल्या वाईट गोष्टींनी तोलला जातो. ज्या व्यक्तीस नशिबाचे समर्थन कमी असेल. आयुष्यातील बर्\u200Dयाच महत्त्वाच्या घटनांमध्ये त्याला अडथळ्यांचा सामना करावा लागतो. तो परदेशीयांच्या धर्माचा अनुयायी असेल आणि स्वत: च्या धर्मात सोडून जाईल किंवा कमी रस घेईल."},



        new kaalsarpprediction(){rahuhosue=4,ketuhouse=10,kaalsarpname="Shank pal",descriptioengn= "This type of kaal sarp dosha is formed when Rahu is in fourth house or house of sukh or happiness or sukh bhava and Ketu is placed in 10th house or karma bhava or house of profession. This yoga will give ill impacts in the relation with mother and such a person may be separated from his mother. He will have lesser mental peace and will be prone to anger. His driving skills will not be good .He will be having vastu dosha in his house. He will be prone to diseases related to heart, chest and lungs.\r\n\r\nHe will be having problems with the higher authorities in the workplace and will not be popular in his office or workplace. He will be suffered many conspiracies from his colleagues and in spite of doing hard work will not be able to achieve higher position in his profession. He will be unpopular in the society.",
        descriptiohin= "इस प्रकार का कालसर्प दोष तब बनता है जब राहु चौथे घर में या सुख या सुख या सुख भाव के घर में हो और केतु 10 वें घर या कर्म भाव या पेशे के घर में हो। यह योग माता के संबंध में बुरा प्रभाव लाएगा और ऐसा व्यक्ति अपनी मां से अलग हो सकता है। उसे मानसिक शांति कम होगी और वह क्रोध में प्रवृत्त होगा। उसका ड्राइविंग कौशल अच्छा नहीं होगा। उसके घर में वास्तु दोष होगा। उसे हृदय, छाती और फेफड़ों से संबंधित रोग होने का खतरा रहेगा।\r\n\r\nकार्यस्थल में उच्च अधिकारियों के साथ उसे समस्या होगी और वह अपने कार्यालय या कार्यस्थल में लोकप्रिय नहीं होगा। उसे अपने सहयोगियों से और बड़ी संख्या में अपने काम में कई साजिशों का सामना करना पड़ा होगा। वह समाज में अलोकप्रिय होगा।", descriptioemar="जेव्हा सुख चौथ्या घरात किंवा सुख किंवा सुख किंवा सुखभावाच्या घरात किंवा केतूला दहाव्या घरात किंवा कर्म भाव किंवा व्यवसायाच्या घरात ठेवतात तेव्हा अशा प्रकारचे काल सर्प दोष तयार होतो. हा योग आईच्या नात्यात वाईट परिणाम आणेल आणि अशी व्यक्ती त्याच्या आईपासून विभक्त होऊ शकते. त्याला कमी मानसिक शांती मिळेल आणि राग येईल. त्याचे वाहन चालवण्याचे कौशल्य चांगले होणार नाही .त्याच्या घरात त्याच्याकडे डोटा असेल. तो हृदय, छाती आणि फुफ्फुसांशी संबंधित आजारांमुळे ग्रस्त असेल. \r\n\r\n त्याला कामाच्या ठिकाणी उच्च अधिका with्यांसह समस्या उद्भवतील आणि तो कार्यालयात किंवा कामाच्या ठिकाणी लोकप्रिय होणार नाही. आपल्या सहका from्यांकडून आणि मोठ्या प्रमाणात त्यांच्या कामांमध्ये त्याने अनेक कट रचले असतील. तो समाजात अलोकप्रिय असेल."},



        new kaalsarpprediction(){rahuhosue=5,ketuhouse=11,kaalsarpname="Padma",
        descriptioengn= "This type of kaal sarp dosha is formed when Rahu is in fifth house or house of education and children and Ketu is placed in 11th house or aaya bhava or house of income. This yoga will give breaks and hurdles in case of getting education. The person will be weak in studies and will have less intellectual power as well. He will not have much interest in arts. His analytical skills will be less and will have no luck in share market, gambling or sudden gain of money through speculations or betting. He will have problems in love relations.\r\n\r\nThe person will have problems in child birth and if the person is female, she will have many problems in child birth. Child birth will happen after a long time after marriage. His children will not respect him and leave him. . If the moon is also afflicted then there is the possibility of being troubled by spirits. In this case if a native falls ill the recovery time is slow. There are also chances of being betrayed by friends in life.",
        descriptiohin= "इस प्रकार का काल सर्प दोष तब बनता है जब राहु पंचम भाव या शिक्षा और संतान के घर में हो और केतु 11 वें घर या आया भाव या आय के घर में हो। यह योग शिक्षा प्राप्त करने के मामले में विराम और बाधा देगा। जातक पढाई में कमजोर होगा और उसकी बौद्धिक शक्ति भी कम होगी। कला में उसकी ज्यादा रुचि नहीं होगी। उनका विश्लेषणात्मक कौशल कम होगा और आपको शेयर बाजार, जुए या सट्टेबाजी या सट्टेबाजी के माध्यम से अचानक धन प्राप्त करने में कोई भाग्य नहीं होगा। \r\n\r\n जातक को संतान प्राप्ति में समस्या होगी और यदि जातक स्त्री हो तो उसे संतान प्राप्ति में बहुत परेशानी होती है। शादी के काफी समय बाद संतान का जन्म होगा। उसके बच्चे उसका सम्मान नहीं करेंगे और उसे छोड़ देंगे। . यदि चन्द्रमा भी पीड़ित है तो आत्माओं से परेशान होने की संभावना है। इस मामले में यदि वसूली का समय धीमा है। जीवन में मित्रों से धोखा मिलने के भी योग हैं।", descriptioemar="राहू पाचव्या घरात किंवा शिक्षणाच्या घरात असताना आणि केतूला ११ व्या घरात किंवा आयाभावात किंवा उत्पन्नाच्या घरात ठेवले जाते तेव्हा हा प्रकार सर्प दोष तयार होतो. हा योग शिक्षण घेण्याच्या बाबतीत ब्रेक आणि अडथळे देईल. व्यक्ती अभ्यासामध्ये कमकुवत होईल आणि बौद्धिक सामर्थ्य देखील कमी असेल. त्याला कलेमध्ये जास्त रस नाही. त्याचे विश्लेषणात्मक कौशल्य कमी असेल आणि भागभांडवल, जुगार किंवा आकलन किंवा सट्टेबाजीद्वारे अचानक पैसे मिळवण्याचे भाग्य आपल्याला मिळणार नाही. \r\n\r\n या व्यक्तीस मुलाच्या जन्मामध्ये समस्या उद्भवतील आणि ती व्यक्ती जर स्त्री असेल तर तिला बाळ जन्मात बरीच समस्या उद्भवू शकतात. मुलाचा जन्म लग्नानंतर बर्\u200Dयाच दिवसांनी होईल. त्याची मुले त्याचा आदर करणार नाहीत आणि त्याला सोडून जातील. . चंद्रालाही त्रास होत असेल तर आत्म्यांमुळे त्रस्त होण्याची शक्यता आहे. या प्रकरणात पुनर्प्राप्तीची वेळ कमी असल्यास. आयुष्यात मित्रांकडून विश्वासघात होण्याची शक्यता देखील आहे."},


        new kaalsarpprediction(){rahuhosue=6,ketuhouse=12,kaalsarpname="Mahapadma",descriptioengn= "This type of kaal sarp dosha is formed when Rahu is in sixth house or house of enemies and diseases and Ketu is placed in 12th house. This yoga will give problems from the side of enemies and person will have many powerful enemies. The enemies of this person will not confront him openly and work against him secretly and will give him much damage. He will be prone to diseases and will not live a healthy life.\r\n\r\nThe person will have much expenditure in wasteful things and will have very less savings. He will be unpopular with his in-laws. In case of female, she will always get bad behavior from her in-laws. He could be imprisoned also and will have punishment in the hand of government. The native has many enemies and has problems on account of diseases. However, if this yoga acts beneficially, it has the power to confer power, prestige and political success.",
        descriptiohin= "इस प्रकार का कालसर्प दोष तब बनता है जब राहु छठे भाव में या शत्रु और रोग में हो और केतु बारहवें भाव में हो। यह बहुत शक्तिशाली शत्रु है। इस जातक के शत्रु उसका खुलकर सामना नहीं करेंगे और गुप्त रूप से उसके विरुद्ध कार्य करेंगे और उसे बहुत नुकसान पहुंचाएंगे। वह बीमारियों से ग्रस्त होगा और स्वस्थ जीवन नहीं जीएगा। वह अपने ससुराल वालों के बीच अलोकप्रिय होगा। स्त्री के मामले में उसे ससुराल पक्ष से हमेशा बुरा व्यवहार मिलेगा। उसे जेल हो सकती है और सरकार के हाथ में सजा भी हो सकती है। जातकों के कई शत्रु और रोगों के कारण समस्याएं होती हैं। हालांकि, यदि यह योग लाभकारी रूप से कार्य करता है, तो यह शक्ति, प्रतिष्ठा और राजनीतिक सफलता प्रदान करने की शक्ति रखता है।", descriptioemar="जेव्हा राहू सहाव्या घरात किंवा शत्रूंमध्ये व रोगात असतो आणि केतुला १२ व्या घरात ठेवतो तेव्हा अशा प्रकारचे काल सरप दोष तयार होतो. हा एक अतिशय शक्तिशाली शत्रू आहे. या व्यक्तीचे शत्रू त्याचा उघडपणे सामना करणार नाहीत आणि त्याच्याविरुध्द छुप्या पद्धतीने कार्य करतील आणि त्याला बरेच नुकसान देतील. तो आजारांना बळी पडेल आणि निरोगी आयुष्य जगणार नाही. तो तिच्या सासरच्या लोकांबद्दल अलोकप्रिय असेल. मादीच्या बाबतीत तिला तिच्या सासू यांकडून नेहमीच वाईट वागणूक मिळेल. त्याला तुरूंगात टाकले जाऊ शकते तसेच सरकारच्या हातात शिक्षा असू शकते. मूळच्या लोकांना रोगांमुळे अनेक शत्रू आणि समस्या असतात. तथापि, जर हा योग फायदेशीरपणे कार्य करत असेल तर त्यात शक्ती, प्रतिष्ठा आणि राजकीय यश देण्याची शक्ती आहे."},



        new kaalsarpprediction(){rahuhosue=7,ketuhouse=1,kaalsarpname="Takshak",descriptioengn= "This type of kaal sarp dosha is formed when Rahu is in seventh house or house of marriage and Ketu is placed in first house or lagna. This yoga will give problems from the wife and the concerned person will not have support from wife. There will be excessive delay in the marriage and the wife of person will be of bad nature and there will be lesser harmony in the family. If the lord of house of marriage is also in the negative houses, then the marital life will not last long and wife of the person will give him divorce.\r\n\r\nAny person afflicted with this yoga has speculative tendencies and can lose wealth by way of wine, women and gambling. There may be marital discord in the life of the native. The person will be suffered from headache and high BP. He will be cruel and devoid of good qualities.",
        descriptiohin= "इस प्रकार का कालसर्प दोष तब बनता है जब राहु सप्तम या विवाह भाव में हो और केतु प्रथम भाव या लग्न में हो। यह योग पत्नी और संबंधित व्यक्ति से परेशानी लाएगा। विवाह में अत्यधिक विलंब होगा और ऐसे व्यक्ति की पत्नी जो बुरे स्वभाव की होगी और परिवार में सामंजस्य कम होगा। यदि विवाह भाव का स्वामी भी नकारात्मक भाव में हो तो वैवाहिक जीवन अधिक समय तक नहीं टिकता और जातक की पत्नी उसे तलाक दे देती है, शराब, स्त्री और जुए से धन की हानि होती है। जातक के जीवन में वैवाहिक कलह हो सकती है। जो व्यक्ति सिरदर्द और हाई बीपी से पीड़ित होगा। वह क्रूर और अच्छे गुणों से रहित होगा।"},





        new kaalsarpprediction(){rahuhosue=7,ketuhouse=2,kaalsarpname="Karkotak",descriptioengn= "This type of kaal sarp dosha is formed when Rahu is in eighth house and Ketu is placed in second house. This yoga will create severe problems in life especially health-related. The person will be prone to accidents and surgery. The person will be suffered because of his enemies and the enemies will try to damage him with the use of black magic.\r\n\r\nAny person afflicted with this yoga is short tempered and has many enemies. Such a native has friendship with anti-social elements. The person will suffer in case of savings and will have lesser savings in spite of his high end earnings. He will have defect in his eyes. He will not have much support from his relatives. He will have problems in getting the gains through inheritance.",
        descriptiohin= "इस प्रकार का कालसर्प दोष तब बनता है जब राहु अष्टम भाव में हो और केतु दूसरे भाव में हो। यह योग जीवन में विशेष रूप से स्वास्थ्य संबंधी गंभीर समस्याएं पैदा करेगा। वह व्यक्ति जो दुर्घटनाओं और शल्य चिकित्सा से ग्रस्त होगा। जो व्यक्ति अपने काले जादू के प्रयोग से पीड़ित होता है।\r\n\r\nइस योग से पीड़ित व्यक्ति क्रोधी होता है और उसके अनेक शत्रु होते हैं। ऐसे जातक की असामाजिक तत्वों से मित्रता होती है। वह व्यक्ति जो बचत के मामले में पीड़ित होगा और उसकी उच्च अंत कमाई में कम बचत होगी। उसकी आँखों में दोष होगा। उसे अपने रिश्तेदारों से ज्यादा सहयोग नहीं मिलेगा। उसे उत्तराधिकार के माध्यम से लाभ प्राप्त करने में समस्या होगी।", descriptioemar="जेव्हा राहू आठव्या घरात असतो आणि केतू दुसर्\u200Dया घरात असतो तेव्हा अशा प्रकारचे काल सरप दोष तयार होते. हा योग आयुष्यात विशेषत: आरोग्याशी संबंधित गंभीर समस्या निर्माण करेल. त्या व्यक्तीला अपघात व शस्त्रक्रिया होण्याची शक्यता असते. आपल्या शत्रूंमुळे त्या व्यक्तीला त्रास सहन करावा लागतो आणि काळ्या जादूच्या उपयोगाने शत्रू त्याला नुकसान करण्याचा प्रयत्न करतात. \r\n\r\nwith n या योगासंदर्भात कोणतीही व्यक्ती अल्प स्वभावाची आहे आणि त्याचे बरेच शत्रू आहेत. अशा मूळची असामाजिक घटकांशी मैत्री असते. बचतीच्या बाबतीत व्यक्तीस त्रास सहन करावा लागतो आणि त्याची शेवटची कमाई असूनही कमी बचत होते. त्याच्या डोळ्यात दोष असेल. त्याला आपल्या नातेवाईकांकडून जास्त पाठिंबा मिळणार नाही. वारशाद्वारे नफा मिळविण्यात त्याला अडचण येईल."},




        new kaalsarpprediction(){rahuhosue=9,ketuhouse=3,kaalsarpname="Shankhnaad",descriptioengn= "This type of kaal sarp dosha is formed when Rahu is in ninth house and Ketu is placed in third house. The person suffering from this yoga will lose his money in gambling. He will be devoid of interest in ritual and good deeds. He will be a miser. He do not believe in charity hence will not give any donations. He may be unlucky.\r\n\r\nHe will have unhealthy family relations and will have lesser harmony in his home. The person will have many ups and downs in the life. May say that his luck will be not favoring him.\r\n Natives who have this yoga in the chart have many ups and downs in life. They are perpetual liars and are also short tempered.",
        descriptiohin= "इस प्रकार का कालसर्प दोष तब बनता है जब राहु नवम भाव में हो और केतु तीसरे भाव में हो। इस योग से पीड़ित जातक को जुए में धन की हानि होती है। वह कर्मकांड और अच्छे कार्यों में रुचि से रहित होगा। वह कंजूस होगा। वह दान में विश्वास नहीं करता है इसलिए वह कोई दान नहीं देगा। वह अशुभ हो सकता है\r\n\r\nउसके पारिवारिक संबंध अस्वस्थ होंगे और उसके घर में सामंजस्य कम होगा। जिस व्यक्ति के जीवन में कई उतार चढ़ाव आएंगे। कह सकते हैं कि उनकी किस्मत उनका साथ नहीं देगी।\r\n जिन जातकों की कुंडली में यह योग होता है, उनके जीवन में कई उतार-चढ़ाव आते हैं। वे सदा झूठे होते हैं और क्रोधी भी होते हैं।", descriptioemar="राहू नवव्या घरात असताना आणि केतूला तिसर्\u200Dया घरात बसवले जाते तेव्हा या प्रकारचे काल सरप दोष तयार होतो. या योगाने ग्रस्त व्यक्ती जुगारातील आपले पैसे गमावेल. तो कर्मकांड आणि चांगल्या कामांमध्ये रस घेणार नाही. तो एक गोंधळ होईल. त्याला धर्मादाय गोष्टींवर विश्वास नाही म्हणून तो देणगी देत \u200B\u200Bनाही. तो कदाचित अशुभ असू शकतो. \r\n\r\n त्याचे अस्वास्थ्यकर कौटुंबिक संबंध असतील आणि त्याच्या घरात कमी सौम्यता असेल. त्या व्यक्तीच्या आयुष्यात बरेच चढ-उतार येतात. असे म्हणू शकता की त्याचे नशीब त्याला अनुकूल ठरणार नाही. \r\n चार्टमध्ये हा योग असणारे मूळ लोकांच्या जीवनात बरेच चढउतार असतात. ते कायम खोटारडे असतात आणि छोट्या स्वभावाचे असतात."},




        new kaalsarpprediction(){rahuhosue=10,ketuhouse=4,kaalsarpname="Paatak",descriptioengn= "This type of kaal sarp dasha is formed when Rahu is in tenth house and Ketu is placed in fourth house. The person suffering from this yoga will have no permanent thoughts. He will be confused and will not be a good decision- maker and lacks the decision making capability and good leadership skills.\r\n\r\nHe will have less mental peace and will not have pleasure of good vehicles. His servant will be thieves. He will be prone to depression. Punishment by law is also possible. Court proceedings are common result of this yoga. Being reprimanded by law or the government may be a possibility. On the other hand, if this yoga operates in a positive manner then it has the power to confer the highest form of political power, especially in Leo and Virgo signs.",
        descriptiohin= "इस प्रकार की कालसर्प दशा तब बनती है जब राहु दशम भाव में हो और केतु चतुर्थ भाव में हो। इस योग से पीड़ित व्यक्ति के मन में कोई स्थायी विचार नहीं होता है। वह भ्रमित होगा और एक अच्छा निर्णय लेने वाला नहीं होगा और निर्णय लेने की क्षमता और अच्छे नेतृत्व कौशल का अभाव है। उसका दास चोर होगा। वह डिप्रेशन का शिकार होगा। कानून द्वारा सजा भी संभव है। अदालती कार्यवाही इस योग का सामान्य परिणाम है। कानून या सरकार द्वारा फटकार लगने की संभावना हो सकती है। दूसरी ओर, यह विशेष रूप से सिंह और कन्या राशियों में उच्चतम राजनीतिक शक्ति प्रदान करने की शक्ति रखता है।", descriptioemar="जेव्हा राहू दहाव्या घरात असते आणि केतु चौथ्या घरात असते तेव्हा या प्रकारची काल सर्प दशा तयार होते. या योगाने ग्रस्त व्यक्तीचे कायमस्वरूपी विचार होणार नाहीत. तो गोंधळून जाईल आणि तो एक चांगला निर्णय घेणारा असणार नाही आणि त्यात निर्णय घेण्याची क्षमता आणि चांगले नेतृत्व कौशल्य नसणे. \r\n\r\n त्याला मानसिक शांतता कमी मिळेल आणि चांगल्या वाहनांचा आनंद होणार नाही. त्याचा सेवक चोर असेल. तो नैराश्याने ग्रस्त होईल. कायद्याद्वारे शिक्षा देखील शक्य आहे. न्यायालयीन कार्यवाही हा या योगाचा सामान्य परिणाम आहे. कायद्याने किंवा सरकारकडून फटकारले जाण्याची शक्यता असू शकते. दुसरीकडे, जर हा योग सकारात्मक रीतीने कार्य करत असेल तर त्यात राजकीय शक्तीचे सर्वोच्च स्वरूप देण्याची शक्ती आहे, विशेषत: लिओ आणि कन्या चिन्हे."},



        new kaalsarpprediction(){rahuhosue=11,ketuhouse=5,kaalsarpname="Vishaakt",descriptioengn= "This type of kaal sarp dosha is formed when Rahu is in eleventh house and Ketu is placed in fifth house. The person travels frequently and is never fixed at place. The person will have many problems in earning money and will have lesser power of brain. \r\n\r\nHis elder sibling will always treat him as enemy and will try to damage him. Problems also arise from children. However such a native may get peace in the latter half of their life. The afflicted person keeps on traveling frequently and never stays at one place for a long time. Children also cause worry and problems. Nevertheless, these natives get some peace of mind and prosperity in the later half of their life.",
        descriptiohin= "इस प्रकार का कालसर्प दोष तब बनता है जब राहु ग्यारहवें भाव में हो और केतु पंचम भाव में हो। व्यक्ति बार-बार यात्रा करता है और कभी भी अपनी जगह पर स्थिर नहीं होता है। जिस व्यक्ति को धन कमाने में बहुत समस्या होती है और उसके पास दिमाग की शक्ति कम होती है।\r\n\r\nउसका बड़ा भाई हमेशा उसे दुश्मन समझेगा और उसे नुकसान पहुंचाने की कोशिश करेगा। बच्चों से भी परेशानी होती है। हालाँकि ऐसे जातक को अपने जीवन के उत्तरार्ध में शांति मिल सकती है। पीड़ित व्यक्ति बार-बार यात्रा करता रहता है और कभी भी एक स्थान पर अधिक समय तक नहीं रहता है। बच्चे भी चिंता और परेशानी का कारण बनते हैं। फिर भी, ये जातक अपने जीवन के उत्तरार्ध में मन की शांति और समृद्धि पाते हैं।", descriptioemar="जेव्हा राहू अकराव्या घरात असते आणि केतुला पाचव्या घरात बसवले जाते तेव्हा या प्रकारचे काल सरप दोष तयार होतो. ती व्यक्ती वारंवार प्रवास करते आणि कधीही त्या ठिकाणी निश्चित केली जात नाही. पैसे मिळवताना त्या व्यक्तीस बर्\u200Dयाच समस्या असतील आणि मेंदूची शक्ती कमी असेल. elder \r\n\r\n त्याची मोठी बहीण त्याला नेहमी शत्रू समजेल आणि त्याचे नुकसान करण्याचा प्रयत्न करेल. मुलांमधूनही समस्या उद्भवतात. तथापि अशा मूळ व्यक्तीला त्यांच्या आयुष्याच्या उत्तरार्धात शांती मिळू शकते. पीडित व्यक्ती वारंवार प्रवास करत राहते आणि बर्\u200Dयाच दिवसांपासून एकाच ठिकाणी राहत नाही. मुले चिंता आणि समस्या देखील कारणीभूत असतात. तथापि, या मूळ लोकांना त्यांच्या आयुष्याच्या उत्तरार्धात काही प्रमाणात शांतता आणि समृद्धी मिळते."},



        new kaalsarpprediction(){rahuhosue=12,ketuhouse=6,kaalsarpname="Sheshnaag",descriptioengn= "This type of kaal sarp dosha is formed when Rahu is in twelfth house and Ketu is placed in sixth house. The person will have habits of taking loans and spending more than his income. He will suffer from excessive expenditure and debts. He will be an unpopular person and his 'in laws' will always conspire against him.\r\n\r\nHe will not have sound health and he will suffer from diseases at different phases of life.  His enemies will be the reason for his damages. Even his elder sibling will always treat him as enemy and will try to damage him. Problems also arise from children. However these natives get peace in the latter half of their life.",
        descriptiohin= "इस प्रकार का कालसर्प दोष तब बनता है जब राहु बारहवें भाव में हो और केतु छठे भाव में हो। जिस व्यक्ति को कर्ज लेने और अपनी आय से अधिक खर्च करने की आदत होती है। वह अत्यधिक खर्च और कर्ज से पीड़ित होगा। वह हमेशा एक अलोकप्रिय व्यक्ति रहेगा और उसके 'ससुराल वाले' हमेशा उसके खिलाफ रहेंगे। उसके शत्रु उसके नुकसान का कारण होंगे। यहां तक \u200B\u200Bकि उसका बड़ा भाई भी उसे हमेशा अपना दुश्मन मानता रहेगा और उसे नुकसान पहुंचाने की कोशिश करेगा। बच्चों से भी परेशानी होती है। हालाँकि ये जातक अपने जीवन के उत्तरार्ध में शांति पाते हैं।", descriptioemar="जेव्हा राहू बाराव्या घरात असतो आणि केतुला सहाव्या घरात बसविले जाते तेव्हा अशा प्रकारचे काल सरप दोष तयार होते. त्या व्यक्तीला कर्ज घेण्याची आणि त्याच्या उत्पन्नापेक्षा जास्त खर्च करण्याची सवय असेल. त्याला जास्त खर्च आणि कर्जाचा त्रास होईल. तो एक अलोकप्रिय व्यक्ती असेल आणि त्याचे laws 'कायद्यातील ' नेहमीच त्याच्याविरूद्ध कट रचतील. \r\n\r\n त्याला तब्येत ठीक राहणार नाही आणि आयुष्याच्या वेगवेगळ्या टप्प्यात तो आजारांनी ग्रस्त असेल. त्याचे नुकसान त्याचे नुकसान होईल. जरी त्याचा मोठा भाऊबंदा नेहमीच त्याला शत्रू समजेल आणि त्याचे नुकसान करण्याचा प्रयत्न करेल. मुलांमधूनही समस्या उद्भवतात. तथापि या मूळ लोकांना त्यांच्या उत्तरार्धात शांती मिळते."}


    }  ;
    #endregion


}
}
