// Stand-in for the anti-cheat kit's obscured types (CodeStage.AntiCheat.ObscuredTypes): each
// behaves exactly as the plain type it wraps (conversions, ++/--, formatting); no in-memory
// encryption is re-created.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IFormattable, IEquatable<ObscuredInt>
    {
        readonly int value;
        ObscuredInt(int value) { this.value = value; }
        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt o) { return o.value; }
        public static ObscuredInt operator ++(ObscuredInt o) { return new ObscuredInt(o.value + 1); }
        public static ObscuredInt operator --(ObscuredInt o) { return new ObscuredInt(o.value - 1); }
        public bool Equals(ObscuredInt other) { return value.Equals(other.value); }
        /// <summary>
        /// Here and in the other four types, an object of another type is compared with the plain
        /// value, so a boxed 5 equals an ObscuredInt of 5; the kit's own Equals(object) returns
        /// false for any other type.
        /// </summary>
        public override bool Equals(object obj) { return obj is ObscuredInt o ? Equals(o) : value.Equals(obj); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
    }

    [Serializable]
    public struct ObscuredFloat : IFormattable, IEquatable<ObscuredFloat>
    {
        readonly float value;
        ObscuredFloat(float value) { this.value = value; }
        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat o) { return o.value; }
        public static ObscuredFloat operator ++(ObscuredFloat o) { return new ObscuredFloat(o.value + 1); }
        public static ObscuredFloat operator --(ObscuredFloat o) { return new ObscuredFloat(o.value - 1); }
        public bool Equals(ObscuredFloat other) { return value.Equals(other.value); }
        public override bool Equals(object obj) { return obj is ObscuredFloat o ? Equals(o) : value.Equals(obj); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
    }

    [Serializable]
    public struct ObscuredDouble : IFormattable, IEquatable<ObscuredDouble>
    {
        readonly double value;
        ObscuredDouble(double value) { this.value = value; }
        public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble(value); }
        public static implicit operator double(ObscuredDouble o) { return o.value; }
        public static ObscuredDouble operator ++(ObscuredDouble o) { return new ObscuredDouble(o.value + 1); }
        public static ObscuredDouble operator --(ObscuredDouble o) { return new ObscuredDouble(o.value - 1); }
        public bool Equals(ObscuredDouble other) { return value.Equals(other.value); }
        public override bool Equals(object obj) { return obj is ObscuredDouble o ? Equals(o) : value.Equals(obj); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
    }

    [Serializable]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        readonly bool value;
        ObscuredBool(bool value) { this.value = value; }
        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool o) { return o.value; }
        public bool Equals(ObscuredBool other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredBool o ? Equals(o) : value.Equals(obj); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public struct ObscuredString : IEquatable<ObscuredString>
    {
        readonly string value;
        ObscuredString(string value) { this.value = value; }
        public static implicit operator ObscuredString(string value) { return new ObscuredString(value); }
        public static implicit operator string(ObscuredString o) { return o.value; }
        public bool Equals(ObscuredString other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredString o ? Equals(o) : Equals(value, obj); }
        public override int GetHashCode() { return value == null ? 0 : value.GetHashCode(); }
        public override string ToString() { return value; }
    }
}
