using System;
using Battle;
using Xunit;

// The fixed-point rules that battle's damage, heal and random-index formulas rest on.
public class Fix64Tests
{
    // Products beyond 32 integer bits and fractions keep their exact value: hp times a rate, a
    // defence factor, a random rate scaled to a list length.
    [Fact]
    public void MultiplicationIsExactPastThirtyTwoBitsAndKeepsSign()
    {
        Assert.Equal(Fix64.FromInt64(10000000000L), new Fix64(100000) * new Fix64(100000));
        Assert.Equal(Fix64.FromRaw(1L << 30), Fix64.FromRaw(1L << 31) * Fix64.FromRaw(1L << 31));
        Assert.Equal(new Fix64(-6), new Fix64(-2) * new Fix64(3));
        Assert.Equal(new Fix64(3), new Fix64(4) * (new Fix64(7500) / new Fix64(10000)));
    }

    // Division truncates toward zero, the integer casts and c_i round down, so a negative
    // fraction gives the next lower integer; dividing by zero throws.
    [Fact]
    public void DivisionTruncatesTowardZeroAndCastsRoundDown()
    {
        Fix64 third = Fix64.One / new Fix64(3);
        Assert.Equal(1431655765L, third.RawValue);
        Assert.Equal(-1431655765L, (-Fix64.One / new Fix64(3)).RawValue);
        Assert.Equal(Fix64.FromRaw(Fix64.One.RawValue / 2), Fix64.One / (Fix64.One + new Fix64(660) / new Fix64(660)));
        Fix64 minusOneAndHalf = new Fix64(-3) / new Fix64(2);
        Assert.Equal(-2, (int)minusOneAndHalf);
        Assert.Equal(new Fix64(-2), Fix64.c_i(minusOneAndHalf));
        Assert.Equal(new Fix64(1), Fix64.c_i(new Fix64(3) / new Fix64(2)));
        Assert.Equal(-1.5, (double)minusOneAndHalf);
        Assert.Throws<DivideByZeroException>(() => Fix64.One / Fix64.Zero);
    }
}
