/*
 * Values are combined only through their raw longs. Addition, subtraction, negation and comparison
 * are plain integer operations on those longs. Multiplication and division widen to Int128 so the
 * intermediate product or shifted dividend does not overflow. Conversion from int shifts left by
 * 32 bits. Conversions to int and long shift right, and float, double and string divide by 2^32.
 */
using System;

namespace Battle
{
    /// <summary>
    /// A fixed-point number with 32 integer and 32 fractional bits, so battle results are the same
    /// on every device. RawValue is the number times 2^32: FromRaw(4294967296L) is one.
    /// </summary>
    public struct Fix64 : IEquatable<Fix64>, IComparable<Fix64>
    {
        /// <summary>
        /// 2^32 = 4294967296 is the raw value of 1. ONE - 1 is the mask of the 32 fractional bits.
        /// </summary>
        private const long ONE = 1L << 32;

        private readonly long m_rawValue;

        public static readonly Fix64 Zero = new Fix64();
        public static readonly Fix64 One = FromRaw(ONE);
        /// <summary>
        /// 1/10000, rounded down to the nearest raw step.
        /// </summary>
        public static readonly Fix64 OneTenThousand = FromRaw(ONE / 10000);

        /// <summary>
        /// The bool only tells this raw constructor apart from Fix64(int); its value is ignored.
        /// </summary>
        private Fix64(long rawValue, bool raw)
        {
            m_rawValue = rawValue;
        }

        public Fix64(int value)
        {
            // The value is cast to long before the shift, because a C# int shifted by 32 masks the
            // count to 0 and returns the value unchanged.
            m_rawValue = (long)value << 32;
        }

        public long RawValue
        {
            get { return m_rawValue; }
        }

        public static Fix64 FromRaw(long rawValue)
        {
            return new Fix64(rawValue, true);
        }

        public static Fix64 FromInt64(long value)
        {
            // Only values that fit in 32 signed bits keep their value; any higher bits are shifted
            // out.
            return new Fix64(value << 32, true);
        }

        public static Fix64 c(int value)
        {
            return new Fix64(value);
        }

        /// <summary>
        /// Drops the fraction, rounding down like the int cast, so -1.5 gives -2.
        /// </summary>
        public static Fix64 c_i(Fix64 value)
        {
            // Example: 2.75 has raw 11811160064. Clearing the low 32 bits gives 8589934592, which
            // is 2.
            return new Fix64(value.m_rawValue & ~(ONE - 1), true);
        }

        public static Fix64 Abs(Fix64 value)
        {
            // Math.Abs throws OverflowException when the raw value is long.MinValue.
            return new Fix64(Math.Abs(value.m_rawValue), true);
        }

        public int to_integer(Fix64 value)
        {
            return (int)value;
        }

        public static Fix64 operator +(Fix64 x, Fix64 y)
        {
            return new Fix64(x.m_rawValue + y.m_rawValue, true);
        }

        public static Fix64 operator -(Fix64 x, Fix64 y)
        {
            return new Fix64(x.m_rawValue - y.m_rawValue, true);
        }

        public static Fix64 operator -(Fix64 x)
        {
            return new Fix64(-x.m_rawValue, true);
        }

        /// <summary>
        /// The full 128-bit product is shifted back, so no precision is lost before the result.
        /// </summary>
        public static Fix64 operator *(Fix64 x, Fix64 y)
        {
            // Example: 1.5 * 2 is 6442450944 * 8589934592 >> 32 = 12884901888, which is 3. The
            // arithmetic shift floors, so negative products with a fraction round toward negative
            // infinity.
            return new Fix64((long)(((Int128)x.m_rawValue * y.m_rawValue) >> 32), true);
        }

        /// <summary>
        /// Rounds toward zero. Dividing by Zero throws DivideByZeroException.
        /// </summary>
        public static Fix64 operator /(Fix64 x, Fix64 y)
        {
            // Shifting the dividend left first keeps 32 fractional bits in the quotient. Example:
            // 1 / 4 is 2^64 / 2^34 = 2^30, which is 0.25.
            return new Fix64((long)(((Int128)x.m_rawValue << 32) / y.m_rawValue), true);
        }

        public static bool operator ==(Fix64 x, Fix64 y)
        {
            return x.m_rawValue == y.m_rawValue;
        }

        public static bool operator !=(Fix64 x, Fix64 y)
        {
            return x.m_rawValue != y.m_rawValue;
        }

        public static bool operator <(Fix64 x, Fix64 y)
        {
            return x.m_rawValue < y.m_rawValue;
        }

        public static bool operator >(Fix64 x, Fix64 y)
        {
            return x.m_rawValue > y.m_rawValue;
        }

        public static bool operator <=(Fix64 x, Fix64 y)
        {
            return x.m_rawValue <= y.m_rawValue;
        }

        public static bool operator >=(Fix64 x, Fix64 y)
        {
            return x.m_rawValue >= y.m_rawValue;
        }

        public static implicit operator Fix64(int value)
        {
            return new Fix64(value);
        }

        /// <summary>
        /// The integer casts round down: (int)(-0.5) is -1.
        /// </summary>
        public static explicit operator int(Fix64 value)
        {
            return (int)(value.m_rawValue >> 32);
        }

        public static explicit operator long(Fix64 value)
        {
            return value.m_rawValue >> 32;
        }

        public static explicit operator float(Fix64 value)
        {
            // A float has a 24-bit mantissa, so large values or values with fine fractions are
            // rounded.
            return (float)value.m_rawValue / ONE;
        }

        public static explicit operator double(Fix64 value)
        {
            return (double)value.m_rawValue / ONE;
        }

        public bool Equals(Fix64 other)
        {
            return m_rawValue == other.m_rawValue;
        }

        public override bool Equals(object obj)
        {
            return obj is Fix64 && ((Fix64)obj).m_rawValue == m_rawValue;
        }

        public override int GetHashCode()
        {
            return m_rawValue.GetHashCode();
        }

        public int CompareTo(Fix64 other)
        {
            return m_rawValue.CompareTo(other.m_rawValue);
        }

        public override string ToString()
        {
            // This goes through decimal rather than double, so the text keeps more digits than a
            // double would.
            return ((decimal)m_rawValue / ONE).ToString();
        }
    }
}
