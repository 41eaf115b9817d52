// Stand-in for the instrument SDK: the simulated instrument's radio settings, held in memory.
using System;
using Trimble.Ssi.Interfaces.RadioConfiguration;

namespace InstrumentSdk.Simulator
{
    public class SimGeneralRadioConfiguration : ISsiRadioConfiguration
    {
        public const int MinChannel = 1;
        public const int MaxChannel = 24;
        public const int MinNetworkId = 1;
        public const int MaxNetworkId = 255;

        public SimGeneralRadioConfiguration(int channel, int networkId)
        {
            SetRadioSettings(channel, networkId);
        }

        public int Channel { get; private set; }

        public int NetworkId { get; private set; }

        public void SetRadioSettings(int channel, int networkId)
        {
            if (channel < MinChannel || channel > MaxChannel)
            {
                throw new ArgumentOutOfRangeException(null,
                    "The channel " + channel + " is out of range " + MinChannel + " to " + MaxChannel + ".");
            }

            if (networkId < MinNetworkId || networkId > MaxNetworkId)
            {
                throw new ArgumentOutOfRangeException(null,
                    "The network id " + networkId + " is out of range " + MinNetworkId + " to " + MaxNetworkId + ".");
            }

            Channel = channel;
            NetworkId = networkId;
        }
    }
}
