/*
 * Gathers the MovimentacaoObjeto instances from all mapped rows and removes repeats that share an
 * Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoObjeto : MapperBaseProjection<MovimentacaoObjeto>
    {
        public override IEnumerable<MovimentacaoObjeto> Get(IEnumerable<object[]> allObjs)
        {
            // The rows are flattened, filtered by type, grouped by Id and reduced to the first
            // item of each group.
            return allObjs
                .SelectMany(x => x)
                .OfType<MovimentacaoObjeto>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault())
                .ToList();
        }
    }
}
