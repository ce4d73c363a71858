// Stand-in for Xamarin.Essentials' ColorConverters (plain code, as in the package): only FromHex,
// the member the app calls.
using System.Drawing;
using System.Globalization;

namespace Xamarin.Essentials
{
    public static class ColorConverters
    {
        /// <summary>"#RGB", "#ARGB", "#RRGGBB" or "#AARRGGBB".</summary>
        public static Color FromHex(string hex)
        {
            hex = hex.Replace("#", "");
            if (hex.Length == 3 || hex.Length == 4)
            {
                string full = "";
                foreach (var c in hex) full += new string(c, 2);
                hex = full;
            }
            if (hex.Length == 6)
                hex = "FF" + hex;
            return Color.FromArgb(int.Parse(hex, NumberStyles.HexNumber));
        }
    }
}
