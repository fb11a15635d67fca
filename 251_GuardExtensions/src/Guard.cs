using System;
using System.Collections.Generic;
using System.Linq;

namespace GuardExtensions
{
    /// <summary>
    /// Static entry point for argument checks; every failed check throws ContractFailedException
    /// carrying the given parameter name, or a generic label when none is given.
    /// </summary>
    public static class Guard
    {
        /// <summary>
        /// Used as the parameter name whenever a check covers several values, since the failing one
        /// is not identified.
        /// </summary>
        private const string ONE_OF_THE_ARGUMENTS = "One of the arguments";

        /// <summary>
        /// Wraps one value for a custom condition checked later by Satisfy; nothing is tested here.
        /// </summary>
        public static LambdaContract<T> That<T>(T obj, string paramName = null)
        {
            return new LambdaContract<T>(obj, paramName);
        }

        /// <summary>
        /// Overload resolution prefers the single-value That when exactly one argument is passed,
        /// so this applies to two or more values or an explicit array.
        /// </summary>
        public static LambdaContract<T> That<T>(params T[] objs)
        {
            // An explicit null array is rejected here rather than being treated as an empty set.
            if (objs == null)
            {
                throw new ArgumentNullException("objs");
            }
            return new LambdaContract<T>(objs, ONE_OF_THE_ARGUMENTS);
        }        
       
        #region Null
        /// <summary>
        /// Checks if condition is met and if its not throws exception.
        /// </summary>
        /// <param name="obj">Object</param>        
        /// <param name="paramName">Parameter with whom this condition was called.</param>        
        public static void Null<T>(T obj, string paramName = null) where T : class
        {
            // Generic constraint limits this to reference types, so value types cannot reach this
            // check.
            if (obj != null)
            {
                throw new ContractFailedException(paramName, "is not null");
            }
        }

        /// <summary>
        /// An empty or null argument list would make Any return false and pass silently, so it is
        /// refused up front.
        /// </summary>
        private static void ThrowIfEmpty(object[] objs)
        {
            // Throws InvalidOperationException, not ContractFailedException, because this is
            // misuse of the guard itself.
            if (objs == null || objs.Length == 0)
            {
                throw new InvalidOperationException("At least one argument should be provided");
            }
        }

        /// <summary>
        /// Checks if condition is met and if its not throws exception.
        /// </summary>
        /// <param name="objs">Set of objects</param>        
        public static void Null(params object[] objs)
        {
            // Must run before Any, which would throw ArgumentNullException on a null array.
            ThrowIfEmpty(objs);
            // Fails as soon as any single argument is non-null; all must be null to pass.
            if (objs.Any(obj => obj != null))
            {
                throw new ContractFailedException(ONE_OF_THE_ARGUMENTS, "is not null");
            }
        }
        #endregion

        #region NotNull
        /// <summary>
        /// Checks if condition is met and if its not throws exception.
        /// </summary>
        /// <param name="obj">Object</param>        
        /// <param name="paramName">Parameter with whom this condition was called.</param>        
        public static void NotNull<T>(T obj, string paramName = null) where T : class
        {
            if (obj == null)
            {
                throw new ContractFailedException(paramName, "is null");
            }
        }

        /// <summary>
        /// Checks if condition is met and if its not throws exception.
        /// </summary>
        /// <param name="objs">Set of objects</param>        
        public static void NotNull(params object[] objs)
        {
            // Without this, NotNull() with no arguments would pass vacuously.
            ThrowIfEmpty(objs);
            // Passing a single null as the only argument binds to the array itself as null, which
            // ThrowIfEmpty reports instead.
            if (objs.Any(obj => obj == null))
            {
                throw new ContractFailedException(ONE_OF_THE_ARGUMENTS, "is null");
            }
        }
        #endregion

        #region NullOrEmpty
        /// <summary>
        /// Checks if condition is met and if its not throews exception.
        /// </summary>
        /// <param name="value">Object</param>        
        /// <param name="paramName">Parameter with whom this condition was called.</param>
        /// <seealso cref="System.String"/>
        public static void NullOrEmpty(string value, string paramName = null)
        {
            // Null and "" both pass; any other string, including whitespace, fails.
            if (!string.IsNullOrEmpty(value))
            {
                throw new ContractFailedException(paramName, "is not null or empty");
            }
        }

        /// <summary>
        /// Checks if condition is met and if its not throws exception.
        /// </summary>
        /// <param name="value">Object</param>        
        /// <param name="paramName">Parameter with whom this condition was called.</param>        
        public static void NullOrEmpty(System.Collections.IEnumerable value, string paramName = null)
        {
            // Null passes; a non-null sequence fails if it yields at least one element. The
            // enumerator is not disposed.
            if (value != null && value.GetEnumerator().MoveNext())
            {
                throw new ContractFailedException(paramName, "is not null or empty");
            }
        }
        #endregion

        #region Empty
        /// <summary>
        /// Checks if condition is met and if its not throews exception.
        /// </summary>
        /// <param name="value">Object</param>        
        /// <param name="paramName">Parameter with whom this condition was called.</param>
        public static void Empty(string value, string paramName = null)
        {
            // Ordinal equality with "", so null fails here unlike NullOrEmpty.
            if (value != string.Empty)
            {
                throw new ContractFailedException(paramName, "is not empty");
            }
        }

        /// <summary>
        /// Checks if condition is met and if its not throews exception.
        /// </summary>
        /// <param name="value">Object</param>        
        /// <param name="paramName">Parameter with whom this condition was called.</param>        
        public static void Empty(System.Collections.IEnumerable value, string paramName = null)
        {
            // Null fails too; only a non-null sequence with no elements passes.
            if (value == null || value.GetEnumerator().MoveNext())
            {
                throw new ContractFailedException(paramName, "is not empty");
            }
        }
        #endregion

        #region NotEmpty

        /// <summary>
        /// Checks if condition is met and if its not throews exception.
        /// </summary>
        /// <param name="value">Object</param>        
        /// <param name="paramName">Parameter with whom this condition was called.</param>        
        public static void NotEmpty(string value, string paramName = null)
        {
            // Whitespace-only strings pass this check.
            if (string.IsNullOrEmpty(value))
            {
                throw new ContractFailedException(paramName, "is null or empty");
            }
        }

        /// <summary>
        /// Checks if condition is met and if its not throws exception.
        /// </summary>
        /// <param name="value">Object</param>        
        /// <param name="paramName">Parameter with whom this condition was called.</param>        
        public static void NotEmpty(System.Collections.IEnumerable value, string paramName = null)
        {
            // Only the first element is requested, so infinite or lazy sequences are safe to test
            // but side effects of the first MoveNext still happen.
            if (value == null || !value.GetEnumerator().MoveNext())
            {
                throw new ContractFailedException(paramName, "is null or empty");
            }
        }
        #endregion

        #region Positive
        /// <summary>
        /// Checks if condition is met and if its not throws exception.
        /// </summary>
        /// <param name="value">Object</param>        
        /// <param name="paramName">Parameter with whom this condition was called.</param>        
        public static void Positive(int value, string paramName = null)
        {
            // Zero counts as not positive; passes for 1 up to int.MaxValue.
            if (value < 1)
            {
                throw new ContractFailedException(paramName, "is not positive");
            }
        }
        #endregion

        #region Negative
        /// <summary>
        /// Checks if condition is met and if its not throws exception.
        /// </summary>
        /// <param name="value">Object</param>        
        /// <param name="paramName">Parameter with whom this condition was called.</param>        
        public static void Negative(int value, string paramName = null)
        {
            // Zero counts as not negative; passes for int.MinValue up to -1.
            if (value > -1)
            {
                throw new ContractFailedException(paramName, "is not negative");
            }
        }
        #endregion

        #region Zero
        /// <summary>
        /// Checks if condition is met and if its not throws exception.
        /// </summary>
        /// <param name="value">Object</param>        
        /// <param name="paramName">Parameter with whom this condition was called.</param>        
        public static void Zero(int value, string paramName = null)
        {
            if (value != 0)
            {
                throw new ContractFailedException(paramName, "is not equal 0");
            }
        }
        #endregion

        #region True
        /// <summary>
        /// Checks if condition is met and if its not throws exception.
        /// </summary>
        /// <param name="value">Object</param>        
        /// <param name="paramName">Parameter with whom this condition was called.</param>        
        public static void True(bool value, string paramName = null)
        {
            if (!value)
            {
                throw new ContractFailedException(paramName, "is not true");
            }
        }
        #endregion

        #region False
        /// <summary>
        /// Checks if condition is met and if its not throws exception.
        /// </summary>
        /// <param name="value">Object</param>        
        /// <param name="paramName">Parameter with whom this condition was called.</param>        
        public static void False(bool value, string paramName = null)
        {
            if (value)
            {
                throw new ContractFailedException(paramName, "is not false");
            }
        }
        #endregion
    }
}
