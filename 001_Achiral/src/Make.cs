namespace Achiral
{
    public static class Make
    {
        /// <summary>
        /// Wraps a value; null becomes Nothing.
        /// </summary>
        public static Maybe<T> Maybe<T>(T value)
        {
            return new Maybe<T>(value);
        }

        /// <summary>
        /// Unwraps a nullable; an empty one becomes Nothing.
        /// </summary>
        public static Maybe<T> Maybe<T>(T? value) where T : struct
        {
            return value.HasValue ? new Maybe<T>(value.Value) : default(Maybe<T>);
        }
    }
}
