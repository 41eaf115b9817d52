// Stand-in for the instrument SDK: the simulated GNSS receiver. Each area of interfaces is
// offered from its own file through the partial methods below.
namespace InstrumentSdk.Simulator
{
    public partial class SimGnssReceiver : SimSensor
    {
        public const string DriverName = "Simulated GNSS Receiver";

        public SimGnssReceiver()
        {
            OfferGeneral();
            OfferPositioning();
            OfferLogging();
        }

        partial void OfferGeneral();

        partial void OfferPositioning();

        partial void OfferLogging();
    }
}
