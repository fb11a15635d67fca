/*
 * Removes duplicate MovimentacaoDocumentoHistorico objects that recur across mapped rows, so one
 * remains for each Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoDocumentoHistorico : MapperBaseProjection<MovimentacaoDocumentoHistorico>
    {
        public override IEnumerable<MovimentacaoDocumentoHistorico> Get(IEnumerable<object[]> allObjs)
        {
            // Flattening the object arrays lets the type filter inspect every cell, and the first
            // history object found for an Id is kept.
            return allObjs
                .SelectMany(x => x)
                .OfType<MovimentacaoDocumentoHistorico>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault());
        }
    }
}
