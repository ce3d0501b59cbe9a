/*
 * Optional value wrapper: a Maybe holds a value unless built from null or left as default, and the
 * Select and SelectMany methods call a function only when a value is present, so chains of them,
 * including LINQ query syntax, short-circuit to Nothing.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Achiral
{
    [StructLayout(LayoutKind.Auto), DebuggerDisplay("{IsNothing ? (object)\"Nothing\" : (object)Unwrap()}")]
    public struct Maybe<T>
    {
        readonly T Value;
        /// <summary>
        /// False in default(Maybe&lt;T&gt;), so a default instance reads as Nothing.
        /// </summary>
        bool _hasValue;

        public Maybe(T value)
        {
            Value = value;
            // A null reference or empty Nullable gives Nothing; a non-nullable value type, such as
            // 0 for int, always gives a value.
            _hasValue = value != null;
        }

        public bool IsNothing { get { return !_hasValue; } }

        /// <summary>
        /// Does not check IsNothing; on Nothing it returns default(T).
        /// </summary>
        public T Unwrap() { return Value; }

        public static explicit operator T(Maybe<T> maybe) { return maybe.Unwrap(); }

        /// <summary>
        /// Taking U? lets a function returning a nullable struct produce Maybe&lt;U&gt; rather than
        /// Maybe&lt;U?&gt;.
        /// </summary>
        public Maybe<U> Select<U>(Func<T, U?> func) where U : struct
        {
            if (!IsNothing)
                return Make.Maybe<U>(func(Unwrap()));
            else
                return default(Maybe<U>);
        }

        public Maybe<U> Select<U>(Func<T, U> func)
        {
            if (!IsNothing)
                return Make.Maybe<U>(func(Unwrap()));
            else
                return default(Maybe<U>);
        }

        public Maybe<U> SelectMany<U>(Func<T, Maybe<U>> func)
        {
            if (!IsNothing)
                return func(Unwrap());
            else
                return default(Maybe<U>);
        }

        /// <summary>
        /// Used by query syntax with two from clauses; resultSelector gets both the outer and inner
        /// values.
        /// </summary>
        public Maybe<V> SelectMany<U, V>(Func<T, Maybe<U>> func, Func<T, U, V> resultSelector)
        {
            if (IsNothing)
                return default(Maybe<V>);

            var value = Unwrap();
            var result = func(value);
            if (!result.IsNothing)
                return new Maybe<V>(resultSelector(value, result.Unwrap()));
            else
                return default(Maybe<V>);
        }

        public override string ToString()
        {
            return IsNothing ? "[" + typeof(T).Name + "] Nothing" : this.Unwrap().ToString();
        }

        /// <summary>
        /// Returns the value contained in this Maybe or the default value if it's nothing.
        /// </summary>
        public T GetValueOrDefault()
        {
            return IsNothing ? default(T) : Unwrap();
        }

        /// <summary>
        /// Returns the value contained in this Maybe or the specified value if it's nothing.
        /// </summary>
        public T GetValueOrDefault(T defaultValue)
        {
            return IsNothing ? defaultValue : Unwrap();
        }
    }
}
