// Stand-in for CodeStage Anti-Cheat's ObscuredString: keeps the plain value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredString : IEquatable<ObscuredString>
    {
        readonly string value;

        ObscuredString(string value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredString(string value) => new ObscuredString(value);
        public static implicit operator string(ObscuredString obscured) => obscured.value;

        public bool Equals(ObscuredString other) => Equals(value, other.value);
        public override bool Equals(object obj) => obj is ObscuredString other && Equals(other);
        public override int GetHashCode() => value?.GetHashCode() ?? 0;
        public override string ToString() => value;
    }
}
