/*
 * Extracts MovimentacaoTelefoneHistorico objects from the query rows and returns the first one for
 * each Id, so repeated rows for the same record collapse into one; evaluation is deferred.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoTelefoneHistorico : MapperBaseProjection<MovimentacaoTelefoneHistorico>
    {
        public override IEnumerable<MovimentacaoTelefoneHistorico> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<MovimentacaoTelefoneHistorico>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
