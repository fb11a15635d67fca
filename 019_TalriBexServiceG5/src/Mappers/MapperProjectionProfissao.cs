/*
 * Turns each row into one Profissao by converting only its first element; the other elements of a
 * row are ignored, and no grouping or deduplication is done.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.GenerosItem;
using TalriBex.ServiceG5.Objects.Profissoes;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionProfissao : MapperProjection<Profissao>
    {

        public override IEnumerable<Profissao> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(x => x.FirstOrDefault())
                          .Select(objs => objs.To<Profissao>())
                          .ToList();
        }
    }
}
