// Stand-in for the instrument SDK: the targets of the simulated total station. The instrument
// keeps a copy of the target that was set; GetTarget returns that copy until the next set.
using System;
using System.Collections.Generic;
using System.Linq;
using Trimble.Ssi.Interfaces.TotalStation.Targets;

namespace InstrumentSdk.Simulator
{
    internal sealed class SimTargets : ISsiTargets
    {
        internal static readonly TargetType Prism = new TargetType("Prism");
        internal static readonly TargetType DirectReflex = new TargetType("Direct Reflex");
        internal static readonly TargetType PrismWithId = new TargetType("Prism with ID");
        internal static readonly TargetType Prism360 = new TargetType("360 Prism");

        private const int SetTargetDelayMs = 200;

        private SimTarget _current = new SimTarget(Prism);

        public IEnumerable<TargetType> ListSupportedTargetTypes()
        {
            return new[] { Prism, DirectReflex, PrismWithId, Prism360 };
        }

        public ITarget GetTarget()
        {
            return _current;
        }

        public ITarget CreateTarget(TargetType type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            if (type.Equals(Prism))
            {
                return new SimTarget(Prism);
            }

            if (type.Equals(DirectReflex))
            {
                return new SimDirectReflexTarget();
            }

            if (type.Equals(PrismWithId))
            {
                return new SimPrismIdTarget(PrismWithId);
            }

            if (type.Equals(Prism360))
            {
                return new Sim360Target();
            }

            throw new ArgumentException("The instrument does not support the target type '" + type + "'.", "type");
        }

        public IAsyncResult BeginSetTarget(ITarget target, AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                var simTarget = target as SimTarget;
                if (simTarget == null)
                {
                    throw new ArgumentException("The target was not created by this instrument.", "target");
                }

                _current = simTarget.Copy();
            }, callback, null, SetTargetDelayMs);
        }

        public void EndSetTarget(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        /// <summary>Whether the target is a prism (every type but direct reflex).</summary>
        internal static bool IsPrism(ITarget target)
        {
            return target != null && new[] { Prism, PrismWithId, Prism360 }.Contains(target.TargetType);
        }
    }

    /// <summary>A target without settings; the base of the others.</summary>
    internal class SimTarget : ITarget
    {
        public SimTarget(TargetType targetType)
        {
            TargetType = targetType;
        }

        public TargetType TargetType { get; private set; }

        public SimTarget Copy()
        {
            return (SimTarget)MemberwiseClone();
        }
    }

    internal sealed class SimDirectReflexTarget : SimTarget, IDirectReflexTarget
    {
        public SimDirectReflexTarget()
            : base(SimTargets.DirectReflex)
        {
        }

        public bool UseLaserPointer { get; set; }
    }

    internal class SimPrismIdTarget : SimTarget, IPrismIdTarget
    {
        private const int MinPrismId = 1;
        private const int MaxPrismId = 8;

        private int _prismId = MinPrismId;

        public SimPrismIdTarget(TargetType targetType)
            : base(targetType)
        {
        }

        public int PrismId
        {
            get
            {
                return _prismId;
            }

            set
            {
                if (value < MinPrismId || value > MaxPrismId)
                {
                    throw new ArgumentOutOfRangeException("value", value, "The prism ID must be between " + MinPrismId + " and " + MaxPrismId + ".");
                }

                _prismId = value;
            }
        }
    }

    internal sealed class Sim360Target : SimPrismIdTarget, ITrimble360Target
    {
        private static readonly Trimble360CheckIdMode[] CheckIdModes =
        {
            new Trimble360CheckIdMode("Off"),
            new Trimble360CheckIdMode("On Search"),
            new Trimble360CheckIdMode("Continuous")
        };

        private Trimble360CheckIdMode _checkIdMode = CheckIdModes[0];

        public Sim360Target()
            : base(SimTargets.Prism360)
        {
        }

        public IEnumerable<Trimble360CheckIdMode> ListSupportedCheckIdModes()
        {
            return CheckIdModes.ToArray();
        }

        public Trimble360CheckIdMode CheckIdMode
        {
            get
            {
                return _checkIdMode;
            }

            set
            {
                if (!CheckIdModes.Contains(value))
                {
                    throw new ArgumentException("The instrument does not support the check-ID mode '" + value + "'.", "value");
                }

                _checkIdMode = value;
            }
        }
    }
}
