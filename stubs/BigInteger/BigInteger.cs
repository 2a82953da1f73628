// Stand-in for the arbitrary-precision integer the game names as the global BigInteger: a
// [Serializable] struct wrapping System.Numerics.BigInteger (default value 0).
using System;
using System.Globalization;
using Num = System.Numerics.BigInteger;

[Serializable]
public struct BigInteger : IEquatable<BigInteger>
{
    private Num value;

    private BigInteger(Num value) { this.value = value; }
    public BigInteger(long value) { this.value = value; }

    public static implicit operator BigInteger(int value) { return new BigInteger(value); }
    public static implicit operator BigInteger(long value) { return new BigInteger(value); }

    public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.value + b.value); }
    public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.value - b.value); }
    public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.value * b.value); }
    public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.value / b.value); }

    public static bool operator ==(BigInteger a, BigInteger b) { return a.value == b.value; }
    public static bool operator !=(BigInteger a, BigInteger b) { return a.value != b.value; }
    public static bool operator <(BigInteger a, BigInteger b) { return a.value < b.value; }
    public static bool operator >(BigInteger a, BigInteger b) { return a.value > b.value; }
    public static bool operator <=(BigInteger a, BigInteger b) { return a.value <= b.value; }
    public static bool operator >=(BigInteger a, BigInteger b) { return a.value >= b.value; }

    /// The value truncated to int (wraps like a cast when it does not fit).
    public int IntValue() { return (int)(uint)(value & uint.MaxValue); }

    /// Thousands separators, e.g. 1,234,567 (invariant culture).
    public string ToStringN0() { return value.ToString("N0", CultureInfo.InvariantCulture); }

    public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
    public bool Equals(BigInteger other) { return value == other.value; }
    public override bool Equals(object obj) { return obj is BigInteger b && Equals(b); }
    public override int GetHashCode() { return value.GetHashCode(); }
}
