/*
 * Checks the Maybe type of the Achiral library: which inputs count as Nothing, how Select,
 * SelectMany and query syntax pass Nothing through without calling the lambda, and what
 * GetValueOrDefault and ToString give, along with Unit and Exactly.
 */
using Achiral;
using Xunit;

namespace Tests
{
    public class AchiralTests
    {
        [Fact]
        public void NullAndEmptyNullableBecomeNothing()
        {
            Assert.True(Make.Maybe<string>(null).IsNothing);
            Assert.True(Make.Maybe<int>((int?)null).IsNothing);
            Assert.Equal(3, Make.Maybe<int>((int?)3).Unwrap());
            // A zero int is a value, not Nothing; only null marks absence.
            Assert.False(new Maybe<int>(0).IsNothing);
        }

        [Fact]
        public void SelectWithNullableResultGivesNothingForNull()
        {
            var some = new Maybe<string>("12");
            Assert.Equal(12, some.Select(s => int.TryParse(s, out var n) ? n : (int?)null).Unwrap());
            Assert.True(new Maybe<string>("x").Select(s => int.TryParse(s, out var n) ? n : (int?)null).IsNothing);
            // s.Length would throw on null, so this passing shows Select skips the lambda on
            // Nothing.
            Assert.True(new Maybe<string>(null).Select(s => s.Length).IsNothing);
        }

        [Fact]
        public void QuerySyntaxShortCircuitsOnNothing()
        {
            var sum = from a in new Maybe<string>("a") from b in new Maybe<string>("b") select a + b;
            // The explicit string cast unwraps the joined value.
            Assert.Equal("ab", (string)sum);
            var cut = from a in new Maybe<string>("a") from b in new Maybe<string>(null) select a + b;
            Assert.True(cut.IsNothing);
            Assert.True(new Maybe<string>(null).SelectMany(a => new Maybe<int>(1)).IsNothing);
        }

        [Fact]
        public void GetValueOrDefaultAndToString()
        {
            var nothing = new Maybe<string>(null);
            Assert.Null(nothing.GetValueOrDefault());
            Assert.Equal("d", nothing.GetValueOrDefault("d"));
            Assert.Equal("v", new Maybe<string>("v").GetValueOrDefault("d"));
            // Nothing's text names its type argument in brackets.
            Assert.Equal("[String] Nothing", nothing.ToString());
            Assert.Equal("v", new Maybe<string>("v").ToString());
            Assert.Equal(Unit.Unit, default(Unit));
            Assert.Equal(5, Exactly<int>.Is(5));
        }
    }
}
