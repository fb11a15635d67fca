/*
 * Extracts the MovimentacaoEnderecoHistorico objects from all mapped rows and keeps one for each
 * Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoEnderecoHistorico : MapperBaseProjection<MovimentacaoEnderecoHistorico>
    {
        public override IEnumerable<MovimentacaoEnderecoHistorico> Get(IEnumerable<object[]> allObjs)
        {
            // Cells of other types are ignored, and rows repeating an Id keep only their first
            // address history.
            return allObjs
                .SelectMany(x => x)
                .OfType<MovimentacaoEnderecoHistorico>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault());
        }
    }
}
