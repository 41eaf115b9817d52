// Stand-in for the instrument SDK: the general interfaces the simulated total station offers
// (sensor properties, service information, debug procedures, option code, power, radio), made with
// the total station's own values.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace InstrumentSdk.Simulator
{
    public partial class SimTotalStation
    {
        partial void OfferGeneral()
        {
            Offer(new SimGeneralSensorProperties("Simulated Total Station", "SimStation S5", "TS51000042", "R2.4.1",
                new DateTime(2027, 6, 30)));
            Offer(new SimGeneralServiceInfo(new DateTime(2027, 3, 1), TimeSpan.FromHours(1234), TimeSpan.FromHours(2000))
                .WithLaser(TimeSpan.FromHours(310), TimeSpan.FromHours(45), TimeSpan.FromHours(1000)));
            var power = new SimGeneralPower(this,
                new SimGeneralExternalPower("External power", 12.6, true),
                new SimGeneralInternalBattery("Battery A", 80),
                new SimGeneralInternalBattery("Battery B", 55),
                new SimGeneralRadioBattery("Radio battery", 90));
            var radio = new SimGeneralRadioConfiguration(3, 17);
            Offer(new SimGeneralDebugProcedures(power, radio, new Dictionary<string, Func<string>>
            {
                {
                    "Report pointing", () => string.Format(CultureInfo.InvariantCulture,
                        "H {0:F4} deg, V {1:F4} deg", HorizontalAngle * 180.0 / Math.PI, VerticalAngle * 180.0 / Math.PI)
                },
                {
                    "Report prism in line of sight", () =>
                    {
                        SimPrism prism = PrismInLineOfSight();
                        return prism == null
                            ? "No prism in line of sight"
                            : string.Format(CultureInfo.InvariantCulture, "Prism at {0:F3} m", prism.SlopeDistance);
                    }
                }
            }));
            Offer(new SimGeneralOptionCode());
            Offer(power);
            Offer(radio);
        }
    }
}
