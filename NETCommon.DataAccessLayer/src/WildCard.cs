/*
 * Regex subclass that matches whole strings against shell-style patterns, where * stands for any
 * run of characters and ? for one character. CheckString layers shortcuts on top for string
 * filters.
 */
using System;
using System.Text.RegularExpressions;

namespace NETCommon.DataAccessLayer {
    public class Wildcard : Regex {
        public Wildcard(string pattern)
            : base(WildcardToRegex(pattern)) {
        }
        public Wildcard(string pattern, RegexOptions options)
            : base(WildcardToRegex(pattern), options) {
        }

        private static string WildcardToRegex(string pattern) {
            // Escaping first makes every other character literal. The escaped \* and \? then
            // become .* and ., and ^ and $ anchor the whole string; e.g. a*.txt becomes
            // ^a.*\.txt$.
            return "^" + Regex.Escape(pattern).
             Replace(@"\*", ".*").
             Replace(@"\?", ".") + "$";
        }

        /// <summary>
        /// "*" means any non-empty string and "^*" means an empty string. A value containing * is
        /// matched case-insensitively as a wildcard. Anything else is a case-insensitive equality
        /// test, so a ? without any * is compared literally.
        /// </summary>
        public static bool CheckString(string str, string value) {
            if (value == "*") {
                return str != "";
            }

            if (value == "^*") {
                return str == "";
            }

            if (value.IndexOf('*') >= 0) {
                Wildcard r = new Wildcard(value, RegexOptions.IgnoreCase);
                return r.IsMatch(str);
            }
            return (str.ToLower() == value.ToLower());
        }
    }
}
