// Stand-in for CodeStage Anti-Cheat's ObscuredLong: keeps the plain value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredLong : IEquatable<ObscuredLong>
    {
        readonly long value;

        ObscuredLong(long value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredLong(long value) => new ObscuredLong(value);
        public static implicit operator long(ObscuredLong obscured) => obscured.value;

        public bool Equals(ObscuredLong other) => Equals(value, other.value);
        public override bool Equals(object obj) => obj is ObscuredLong other && Equals(other);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
    }
}
