using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Helpers
{
    /// <summary>
    /// Extensions shared by the converters. Partial: these are the members that 015-023 call.
    /// </summary>
    public static partial class HelperExtensions
    {
        /// <summary>
        /// The object as T, or the default of T when it is not a T.
        /// </summary>
        public static T To<T>(this object obj) => obj is T valor ? valor : default(T);

        /// <summary>
        /// The first object of type T in a row of a select; the default of T when a left join found
        /// nothing.
        /// </summary>
        public static T To<T>(this object[] objs) => objs.OfType<T>().FirstOrDefault();

        /// <summary>
        /// The first object of type T that passes the filter, among the objects handed to a mapper,
        /// where a list counts as its elements.
        /// </summary>
        public static T To<T>(this object[] objs, Func<T, bool> filtro) => Objetos<T>(objs).FirstOrDefault(filtro);

        public static IEnumerable<T> ToAll<T>(this object[] objs, Func<T, bool> filtro) => Objetos<T>(objs).Where(filtro);

        public static bool IsNotNull(this object obj) => obj != null;

        public static bool IsNotNullOrEmpty(this string valor) => !string.IsNullOrEmpty(valor);

        private static IEnumerable<T> Objetos<T>(IEnumerable<object> objs)
            => objs.SelectMany(obj => obj is T || obj is string || !(obj is IEnumerable lista) ? new[] { obj } : lista.Cast<object>())
                   .OfType<T>();
    }
}
