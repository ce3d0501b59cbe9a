/*
 * Returns its argument, compiling only when its static type is exactly TAssert.
 */
using System;

namespace Achiral
{
    public static class Exactly<TAssert>
    {
        public static TAssert Is(TAssert arg) { return arg; }

        [Obsolete("Type Assertion Failure", true)] 
        public static TArg Is<TArg>(TArg arg) { return arg; }
    }
}
