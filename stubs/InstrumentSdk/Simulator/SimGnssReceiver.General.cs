// Stand-in for the instrument SDK: the general interfaces the simulated GNSS receiver offers
// (sensor properties, service information, debug procedures, option code, power, radio), made with
// the receiver's own values.
using System;
using System.Collections.Generic;

namespace InstrumentSdk.Simulator
{
    public partial class SimGnssReceiver
    {
        partial void OfferGeneral()
        {
            Offer(new SimGeneralSensorProperties("Simulated GNSS Receiver", "SimReceiver R8", "5800123456", "6.12",
                    new DateTime(2027, 9, 30))
                .WithGnss(482913, new DateTime(2027, 12, 31), new DateTime(2027, 4, 15), 336));
            Offer(new SimGeneralServiceInfo(new DateTime(2027, 8, 1), TimeSpan.FromHours(512), TimeSpan.FromHours(3000)));
            var power = new SimGeneralPower(this,
                new SimGeneralExternalPower("External power", 12.0, false),
                new SimGeneralInternalBattery("Battery", 70),
                new SimGeneralRadioBattery("Radio battery", 65));
            var radio = new SimGeneralRadioConfiguration(1, 5);
            Offer(new SimGeneralDebugProcedures(power, radio, new Dictionary<string, Func<string>>()));
            Offer(new SimGeneralOptionCode());
            Offer(power);
            Offer(radio);
        }
    }
}
