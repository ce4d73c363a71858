// Stand-in for the unserved package Xamarin.Forms.Maps: the Geocoder names the nearest of a few
// known places to a position ("Place, State, Country").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms.Maps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class Geocoder
    {
        private static readonly (double Lat, double Lon, string Address)[] Places =
        {
            (28.61, 77.21, "New Delhi, Delhi, India"),
            (19.08, 72.88, "Mumbai, Maharashtra, India"),
            (22.57, 88.36, "Kolkata, West Bengal, India"),
            (13.08, 80.27, "Chennai, Tamil Nadu, India"),
            (51.51, -0.13, "London, England, United Kingdom"),
            (40.71, -74.01, "New York, New York, United States"),
        };

        public Task<IEnumerable<string>> GetAddressesForPositionAsync(Position position)
        {
            // Unlike Xamarin.Forms.Maps, which asks the platform's geocoding service, this stub
            // returns only the nearest of six fixed places by squared degree difference.
            var nearest = Places.OrderBy(p => Math.Pow(p.Lat - position.Latitude, 2) + Math.Pow(p.Lon - position.Longitude, 2)).First();
            return Task.FromResult<IEnumerable<string>>(new[] { nearest.Address });
        }
    }
}
