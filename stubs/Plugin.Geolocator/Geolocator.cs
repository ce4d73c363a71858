// Stand-in for the unserved package Plugin.Geolocator: the stand-in phone's position is the
// "latitude,longitude" in DEVICE_POSITION, else New Delhi.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace Plugin.Geolocator
{
    public class CrossGeolocator
    {
        public static CrossGeolocator Current { get; } = new CrossGeolocator();

        public double DesiredAccuracy { get; set; }

        public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null)
        {
            var parts = (Environment.GetEnvironmentVariable("DEVICE_POSITION") ?? "28.61,77.21").Split(',');
            return Task.FromResult(new Position
            {
                Latitude = double.Parse(parts[0], CultureInfo.InvariantCulture),
                Longitude = double.Parse(parts[1], CultureInfo.InvariantCulture),
            });
        }
    }
}
