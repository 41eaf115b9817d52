// Stand-in for the instrument SDK: the parameters of the distance meter's atmospheric (PPM)
// correction.
namespace Trimble.Ssi.Interfaces
{
    public interface ISsiPpmCorrectionParameter : ISsiInterface
    {
        /// <summary>The carrier wave length of the distance meter, in nanometres.</summary>
        double CarrierWaveLength { get; }

        /// <summary>The refractive index of the air that distances are reduced with.</summary>
        double RefractiveIndex { get; }
    }
}
