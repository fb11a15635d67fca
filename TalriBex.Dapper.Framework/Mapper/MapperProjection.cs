using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Dapper.Framework.Mapper
{
    /// <summary>
    /// Turns the rows of a select into T. Each row holds one object per table of the select, the
    /// main table first and the joined ones after it, in join order; a left join that found
    /// nothing leaves null in its place.
    /// </summary>
    public abstract class MapperProjection<T>
    {
        public abstract IEnumerable<T> Map(IEnumerable<object[]> allObjs);

        /// <summary>
        /// The objects of T found anywhere in the rows, each once.
        /// </summary>
        public virtual IEnumerable<T> Get(IEnumerable<object[]> allObjs) => allObjs.SelectMany(x => x).OfType<T>().Distinct().ToList();
    }
}
