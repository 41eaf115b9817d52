// Stand-in for the instrument SDK: a horizontal and vertical angle pair, in radians.
namespace Trimble.Ssi.Interfaces.Servo
{
    public class SphericalAngles
    {
        public SphericalAngles(double horizontalAngle, double verticalAngle)
        {
            HorizontalAngle = horizontalAngle;
            VerticalAngle = verticalAngle;
        }

        public double HorizontalAngle { get; private set; }

        public double VerticalAngle { get; private set; }
    }
}
