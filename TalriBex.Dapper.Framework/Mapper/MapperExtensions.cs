using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Dapper.Framework.Mapper
{
    /// <summary>
    /// Picks objects of one type out of a row of a select, or out of the objects handed to
    /// MapperBaseProjection.Map, where a list counts as its elements.
    /// </summary>
    public static class MapperExtensions
    {
        /// <summary>
        /// The first object of type T in the row; null when a left join found nothing.
        /// </summary>
        public static T To<T>(this object[] objs) => objs.OfType<T>().FirstOrDefault();

        public static T To<T>(this object[] objs, Func<T, bool> filtro) => Objetos<T>(objs).FirstOrDefault(filtro);

        public static IEnumerable<T> ToAll<T>(this object[] objs, Func<T, bool> filtro) => Objetos<T>(objs).Where(filtro);

        private static IEnumerable<T> Objetos<T>(IEnumerable<object> objs)
            => objs.SelectMany(obj => obj is T || obj is string || !(obj is IEnumerable lista) ? new[] { obj } : lista.Cast<object>())
                   .OfType<T>();
    }
}
