// Stand-in for CodeStage Anti-Cheat's ObscuredInt: keeps the plain value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        readonly int value;

        ObscuredInt(int value)
        {
            this.value = value;
        }

        /// <summary>
        /// Converts only from int, whereas the library's ObscuredInt also converts back to int.
        /// </summary>
        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);

        public bool Equals(ObscuredInt other) => Equals(value, other.value);
        public override bool Equals(object obj) => obj is ObscuredInt other && Equals(other);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
    }
}
