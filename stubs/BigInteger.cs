// Stand-in for the global arbitrary-precision BigInteger class these games carry: the members the game calls, with
// the arithmetic handed on to System.Numerics.BigInteger.
using System;
using Numeric = System.Numerics.BigInteger;

public class BigInteger : IComparable<BigInteger>
{
    readonly Numeric mValue;

    BigInteger(Numeric _value) { mValue = _value; }
    public BigInteger(int _value) { mValue = _value; }
    public BigInteger(long _value) { mValue = _value; }

    /// <summary>Digits in that radix, an optional leading minus.</summary>
    public BigInteger(string _text, int _radix)
    {
        string digits = _text.Trim();
        bool negative = digits.StartsWith("-");
        if (negative) digits = digits.Substring(1);
        if (digits.Length == 0) throw new FormatException("no digits in '" + _text + "'");
        Numeric value = Numeric.Zero;
        foreach (char c in digits)
        {
            int d = char.IsDigit(c) ? c - '0' : char.IsLetter(c) ? char.ToLowerInvariant(c) - 'a' + 10 : 99;
            if (d >= _radix) throw new FormatException("'" + _text + "' is not a number in radix " + _radix);
            value = value * _radix + d;
        }
        mValue = negative ? -value : value;
    }

    public static implicit operator BigInteger(int _value) { return new BigInteger(_value); }
    public static implicit operator BigInteger(long _value) { return new BigInteger(_value); }

    public static BigInteger operator +(BigInteger _a, BigInteger _b) { return new BigInteger(_a.mValue + _b.mValue); }
    public static BigInteger operator -(BigInteger _a, BigInteger _b) { return new BigInteger(_a.mValue - _b.mValue); }
    public static BigInteger operator *(BigInteger _a, BigInteger _b) { return new BigInteger(_a.mValue * _b.mValue); }
    public static BigInteger operator /(BigInteger _a, BigInteger _b) { return new BigInteger(Numeric.Divide(_a.mValue, _b.mValue)); }
    public static BigInteger operator %(BigInteger _a, BigInteger _b) { return new BigInteger(Numeric.Remainder(_a.mValue, _b.mValue)); }

    public static bool operator ==(BigInteger _a, BigInteger _b) { return ReferenceEquals(_a, _b) || (!ReferenceEquals(_a, null) && !ReferenceEquals(_b, null) && _a.mValue == _b.mValue); }
    public static bool operator !=(BigInteger _a, BigInteger _b) { return !(_a == _b); }
    public static bool operator <(BigInteger _a, BigInteger _b) { return _a.mValue < _b.mValue; }
    public static bool operator >(BigInteger _a, BigInteger _b) { return _a.mValue > _b.mValue; }
    public static bool operator <=(BigInteger _a, BigInteger _b) { return _a.mValue <= _b.mValue; }
    public static bool operator >=(BigInteger _a, BigInteger _b) { return _a.mValue >= _b.mValue; }

    public int CompareTo(BigInteger _other) { return mValue.CompareTo(_other.mValue); }
    public override bool Equals(object _other) { return _other is BigInteger b && b.mValue == mValue; }
    public override int GetHashCode() { return mValue.GetHashCode(); }
    public override string ToString() { return mValue.ToString(); }
}
