/*
 * Collapses query rows, each an object array, into MovimentacaoVeiculoHistorico instances, one per
 * Id, keeping the first instance seen.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoVeiculoHistorico : MapperBaseProjection<MovimentacaoVeiculoHistorico>
    {
        /// <summary>
        /// The result is a deferred query, so it runs again on each enumeration.
        /// </summary>
        public override IEnumerable<MovimentacaoVeiculoHistorico> Get(IEnumerable<object[]> allObjs)
            => allObjs.SelectMany(x => x)
                .OfType<MovimentacaoVeiculoHistorico>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault());
    }
}
