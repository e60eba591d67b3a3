/*
 * Checks CheckForNull, which returns initVal for null, DBNull or a value it cannot convert, and
 * otherwise returns the value converted to initVal's type. The overload is chosen by initVal's
 * static type, so the same input "5" comes back as an int or a double depending on the fallback.
 */
using System;
using Xunit;

namespace Elneto.Tests
{
    public class COMSupportTests
    {
        /// <summary>
        /// Lets a test show that an exception thrown by ToString does not escape CheckForNull and
        /// gives the fallback instead.
        /// </summary>
        class ThrowingToString
        {
            public override string ToString() { throw new InvalidOperationException(); }
        }

        [Fact]
        public void ReadsATypedValueOrTheFallback()
        {
            object[] row = { "42", DBNull.Value, 3.5 };
            Assert.Equal(42, COMSupport.CheckForNull(row[0], 0));
            Assert.Equal(7, COMSupport.CheckForNull(row[1], 7));
            Assert.Equal(3.5, COMSupport.CheckForNull(row[2], 0.0));
        }

        [Fact]
        public void NullAndDBNullGiveInitValAndTheObjectOverloadReturnsObj()
        {
            Assert.Equal("none", COMSupport.CheckForNull(null, "none"));
            Assert.Equal(9L, COMSupport.CheckForNull(DBNull.Value, 9L));
            var fallback = new object();
            // Assert.Same checks identity: the object overload returns the very instance it was
            // given.
            Assert.Same(fallback, COMSupport.CheckForNull(DBNull.Value, fallback));
            var obj = new object();
            Assert.Same(obj, COMSupport.CheckForNull(obj, fallback));
        }

        [Fact]
        public void ConversionsThatFailFallBack()
        {
            Assert.Equal('A', COMSupport.CheckForNull("A", 'x'));
            // A char is taken only from a one-character string, so longer or empty strings give
            // the fallback.
            Assert.Equal('x', COMSupport.CheckForNull("AB", 'x'));
            Assert.Equal('x', COMSupport.CheckForNull("", 'x'));
            // 300 is outside a byte's range of 0 to 255.
            Assert.Equal((byte)0, COMSupport.CheckForNull(300, (byte)0));
            // 1e300 is larger than decimal's maximum of about 7.9e28, so the fallback -1 is
            // returned.
            Assert.Equal(-1m, COMSupport.CheckForNull(1e300, -1m));
            Assert.Equal("fallback", COMSupport.CheckForNull(new ThrowingToString(), "fallback"));
            var initVal = new DateTime(2000, 1, 1);
            Assert.Equal(initVal, COMSupport.CheckForNull("not a date", initVal));
        }

        [Fact]
        public void BoolReadsTrueOrFalseInAnyCaseAndNumbers()
        {
            Assert.True(COMSupport.CheckForNull("TRUE", false));
            Assert.False(COMSupport.CheckForNull("false", true));
            // Strings are read only as true or false, in any case, so "1" and "yes" fall back,
            // while the number 1 gives true.
            Assert.False(COMSupport.CheckForNull("1", false));
            Assert.False(COMSupport.CheckForNull("yes", false));
            Assert.True(COMSupport.CheckForNull(1, false));
        }

        [Fact]
        public void OutOfRangeDoubleGivesInfinityForFloat()
        {
            // Unlike the decimal case, an out-of-range double does not fall back for float but
            // becomes positive infinity.
            Assert.Equal(float.PositiveInfinity, COMSupport.CheckForNull(1e300, 0f));
        }

        [Fact]
        public void OverloadIsChosenByInitValsType()
        {
            Assert.IsType<int>((object)COMSupport.CheckForNull("5", 0));
            Assert.IsType<double>((object)COMSupport.CheckForNull("5", 0.0));
        }
    }
}
