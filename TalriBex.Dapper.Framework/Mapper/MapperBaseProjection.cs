using System.Collections.Generic;

namespace TalriBex.Dapper.Framework.Mapper
{
    /// <summary>
    /// Picks the objects of one joined table out of the rows of a select (Get) and completes each
    /// of them with related objects (Map), for a MapperProjection to assemble.
    /// </summary>
    public abstract class MapperBaseProjection<T>
    {
        public abstract IEnumerable<T> Get(IEnumerable<object[]> allObjs);

        /// <summary>
        /// Returns the object as it is unless the mapper attaches related objects to it.
        /// </summary>
        public virtual T Map(T obj, params object[] objects) => obj;
    }
}
