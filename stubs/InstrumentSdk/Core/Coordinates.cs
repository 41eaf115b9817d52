// Stand-in for the instrument SDK: a geodetic position (latitude, longitude in radians, height in metres).
namespace Trimble.Ssi.Interfaces.Gnss
{
    public class Coordinates
    {
        public Coordinates(double latitude, double longitude, double height)
        {
            Latitude = latitude;
            Longitude = longitude;
            Height = height;
        }

        public double Latitude { get; private set; }

        public double Longitude { get; private set; }

        public double Height { get; private set; }
    }
}
