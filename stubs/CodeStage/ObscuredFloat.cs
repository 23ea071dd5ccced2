// Stand-in for CodeStage Anti-Cheat's ObscuredFloat: keeps the plain value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        readonly float value;

        ObscuredFloat(float value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat(value);
        public static implicit operator float(ObscuredFloat obscured) => obscured.value;

        public bool Equals(ObscuredFloat other) => Equals(value, other.value);
        public override bool Equals(object obj) => obj is ObscuredFloat other && Equals(other);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
    }
}
