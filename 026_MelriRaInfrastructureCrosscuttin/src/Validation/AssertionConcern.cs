using System;

namespace MelriRa.Infrastructure.Crosscutting.Validation
{
    /// <summary>
    /// Guards for constructor and method arguments: each one throws an ArgumentException with the
    /// given message when its condition does not hold.
    /// </summary>
    public static class AssertionConcern
    {
        public static void AssertArgumentNotNull(object value, string message)
        {
            if (value == null)
                throw new ArgumentException(message);
        }

        public static void AssertArgumentTrue(bool value, string message)
        {
            if (!value)
                throw new ArgumentException(message);
        }

        public static void AssertArgumentFalse(bool value, string message)
        {
            if (value)
                throw new ArgumentException(message);
        }

        public static void AssertArgumentLength(string value, int maximum, string message)
        {
            AssertArgumentLength(value, 0, maximum, message);
        }

        /// <summary>
        /// A null text counts as length zero.
        /// </summary>
        public static void AssertArgumentLength(string value, int minimum, int maximum, string message)
        {
            var length = value?.Length ?? 0;
            if (length < minimum || length > maximum)
                throw new ArgumentException(message);
        }

        public static void AssertArgumentRange<T>(T value, T minimum, T maximum, string message) where T : IComparable<T>
        {
            if (value.CompareTo(minimum) < 0 || value.CompareTo(maximum) > 0)
                throw new ArgumentException(message);
        }

        public static void AssertArgumentNotEmpty(string value, string message)
        {
            if (string.IsNullOrEmpty(value))
                throw new ArgumentException(message);
        }

        public static void AssertArgumentEquals(object value1, object value2, string message)
        {
            if (!Equals(value1, value2))
                throw new ArgumentException(message);
        }

        public static void AssertArgumentNotEquals(object value1, object value2, string message)
        {
            if (Equals(value1, value2))
                throw new ArgumentException(message);
        }

        /// <summary>
        /// Two amounts count as equal when they differ by at most one cent, the rounding left by
        /// spreading a total over items.
        /// </summary>
        public static void AssertValueEqualsTolerancia(decimal value1, decimal value2, string message)
        {
            if (Math.Abs(value1 - value2) > 0.01m)
                throw new ArgumentException(message);
        }
    }
}
