// Stand-in for the instrument SDK: the air temperature and pressure the instrument holds.
namespace Trimble.Ssi.Interfaces.SSISetup
{
    public interface ISsiTemperature : ISsiInterface
    {
        /// <summary>Degrees Celsius.</summary>
        double Temperature { get; }
    }

    public interface ISsiPressure : ISsiInterface
    {
        /// <summary>Hectopascals.</summary>
        double Pressure { get; }
    }
}
