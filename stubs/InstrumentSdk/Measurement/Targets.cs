// Stand-in for the instrument SDK: the targets a total station measures to, and the interface that
// lists, creates and sets them.
using System;
using System.Collections.Generic;

namespace Trimble.Ssi.Interfaces.TotalStation.Targets
{
    public interface ISsiTargets : ISsiInterface
    {
        IEnumerable<TargetType> ListSupportedTargetTypes();

        /// <summary>The instrument's current target, or null when none is set.</summary>
        ITarget GetTarget();

        /// <summary>A new target of the type, with the instrument's default settings.</summary>
        ITarget CreateTarget(TargetType type);

        IAsyncResult BeginSetTarget(ITarget target, AsyncCallback callback);

        void EndSetTarget(IAsyncResult asyncResult);
    }

    public interface ITarget
    {
        TargetType TargetType { get; }
    }

    /// <summary>Measuring without a prism, to the surface the instrument points at.</summary>
    public interface IDirectReflexTarget : ITarget
    {
        bool UseLaserPointer { get; set; }
    }

    /// <summary>A prism that identifies itself by an ID.</summary>
    public interface IPrismIdTarget : ITarget
    {
        /// <summary>Throws ArgumentOutOfRangeException for an ID the instrument does not support.</summary>
        int PrismId { get; set; }
    }

    /// <summary>A 360 degree prism with an ID, whose ID the instrument can check.</summary>
    public interface ITrimble360Target : IPrismIdTarget
    {
        IEnumerable<Trimble360CheckIdMode> ListSupportedCheckIdModes();

        Trimble360CheckIdMode CheckIdMode { get; set; }
    }

    /// <summary>A kind of target; two types with the same name are equal.</summary>
    public class TargetType : IEquatable<TargetType>
    {
        public TargetType(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public bool Equals(TargetType other)
        {
            return other != null && other.Name == Name;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TargetType);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>When a 360 prism's ID is checked; two modes with the same name are equal.</summary>
    public class Trimble360CheckIdMode : IEquatable<Trimble360CheckIdMode>
    {
        public Trimble360CheckIdMode(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public bool Equals(Trimble360CheckIdMode other)
        {
            return other != null && other.Name == Name;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Trimble360CheckIdMode);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
