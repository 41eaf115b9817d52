// Stand-in for the instrument SDK: formats values for display and parses them back.
using System;
using System.Globalization;

namespace Trimble.Ssi.Components.Core.Formats
{
    /// <summary>
    /// A display unit: Format multiplies the stored value by a factor and writes it with a fixed
    /// number of decimals and a suffix; Parse undoes that and throws FormatException on bad text.
    /// </summary>
    public class Units
    {
        private static readonly Units _distances = new Units(1.0, 3, " m");
        private static readonly Units _standardDeviations = new Units(1.0, 4, " m");
        private static readonly Units _percentage = new Units(1.0, 0, "%");
        private static readonly Units _angles = new UnitsAngle(UnitsAngle.AngleType.Deg, 4);

        private readonly double _factor;
        private readonly int _decimals;
        private readonly string _suffix;

        protected Units(double factor, int decimals, string suffix)
        {
            _factor = factor;
            _decimals = decimals;
            _suffix = suffix;
        }

        /// <summary>Angles are stored in radians and shown in degrees.</summary>
        public static Units Angles { get { return _angles; } }

        /// <summary>Distances in metres.</summary>
        public static Units Distances { get { return _distances; } }

        /// <summary>Standard deviations in metres.</summary>
        public static Units StandardDeviations { get { return _standardDeviations; } }

        public static Units Percentage { get { return _percentage; } }

        public string Format(double value)
        {
            return (value * _factor).ToString("F" + _decimals, CultureInfo.InvariantCulture) + _suffix;
        }

        public double Parse(string text)
        {
            string trimmed = (text ?? string.Empty).Trim();
            if (_suffix.Trim().Length > 0 && trimmed.EndsWith(_suffix.Trim(), StringComparison.Ordinal))
            {
                trimmed = trimmed.Substring(0, trimmed.Length - _suffix.Trim().Length).Trim();
            }

            double value;
            if (!double.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                throw new FormatException("'" + text + "' is not a valid value.");
            }

            return value / _factor;
        }
    }

    /// <summary>Angles kept in radians, shown in the chosen angle unit.</summary>
    public class UnitsAngle : Units
    {
        public enum AngleType
        {
            Deg
        }

        public UnitsAngle(AngleType angleType, int decimals)
            : base(180.0 / Math.PI, decimals, "°")
        {
        }
    }
}
