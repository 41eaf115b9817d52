// Stand-in for the instrument SDK: the settings of the instrument's radio.
namespace Trimble.Ssi.Interfaces.RadioConfiguration
{
    public interface ISsiRadioConfiguration : ISsiInterface
    {
        int Channel { get; }

        int NetworkId { get; }

        /// <summary>Sets both values, or neither; throws when one is out of the instrument's range.</summary>
        void SetRadioSettings(int channel, int networkId);
    }
}
