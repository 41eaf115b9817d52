// Stand-in for the instrument SDK: switching the instrument's tilt compensator on and off.
namespace Trimble.Ssi.Interfaces.Tilt
{
    public interface ISsiTiltCompensator : ISsiInterface
    {
        bool IsCompensatorEnabled { get; }

        void EnableCompensator();

        void DisableCompensator();
    }
}
