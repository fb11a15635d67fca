/*
 * Extracts the MovimentacaoEmailHistorico objects from all mapped rows and keeps one for each Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoEmailHistorico : MapperBaseProjection<MovimentacaoEmailHistorico>
    {
        public override IEnumerable<MovimentacaoEmailHistorico> Get(IEnumerable<object[]> allObjs)
        {
            // The result is deferred, so the grouping is redone on every enumeration, in
            // first-seen order of Id.
            return allObjs
                .SelectMany(x => x)
                .OfType<MovimentacaoEmailHistorico>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault());
        }
    }
}
