/*
 * Checks Wildcard.CheckString on a table of cases. Matching ignores case and starts at the first
 * character, '?' matches any one character, and '.' is literal. '*' needs at least one character,
 * and '^*' accepts the empty string but not '^abc'.
 */
using NETCommon.DataAccessLayer;
using Xunit;

namespace Tests.Lib
{
    public class WildcardTests
    {
        [Theory]
        [InlineData("abc", "*", true)]
        [InlineData("", "*", false)]
        [InlineData("", "^*", true)]
        [InlineData("^abc", "^*", false)]
        [InlineData("ABC", "ab*", true)]
        [InlineData("xabc", "ab*", false)]
        [InlineData("abc", "a?c*", true)]
        [InlineData("a?c", "a?c", true)]
        [InlineData("Abc", "aBC", true)]
        [InlineData("abc", "a.*", false)]
        public void CheckString_FollowsItsRules(string str, string pattern, bool expected)
        {
            Assert.Equal(expected, Wildcard.CheckString(str, pattern));
        }
    }
}
