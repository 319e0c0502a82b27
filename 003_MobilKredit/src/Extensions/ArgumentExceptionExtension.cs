/*
 * Builds an ArgumentException whose message joins the given values with commas, for callers to
 * throw.
 */
using System;
using System.Linq;

namespace MobilKredit.Extensions
{
    public static class ArgumentExceptionExtension
    {
        public static ArgumentException ArgumentException(params string[] values)
        {
            return new ArgumentException(@"Bad return parameter only '" + String.Join(",", values) + "'");
        }
    }
}
