// Stand-in for CodeStage Anti-Cheat's ObscuredBool: keeps the plain value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        readonly bool value;

        ObscuredBool(bool value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredBool(bool value) => new ObscuredBool(value);
        public static implicit operator bool(ObscuredBool obscured) => obscured.value;

        public bool Equals(ObscuredBool other) => Equals(value, other.value);
        public override bool Equals(object obj) => obj is ObscuredBool other && Equals(other);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
    }
}
