/*
 * Deduplicates MovimentacaoReferenciada objects from query rows by Id, keeping the first seen and
 * materializing the result as a list. In Map it attaches the referenced MovimentacaoNfp and
 * MovimentacaoDocumentoRef taken from the passed objects.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoReferenciada : MapperBaseProjection<MovimentacaoReferenciada>
    {
        public override IEnumerable<MovimentacaoReferenciada> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<MovimentacaoReferenciada>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault()).ToList();
        }

        public override MovimentacaoReferenciada Map(MovimentacaoReferenciada movimentacaoReferenciada, params object[] objects)
        {
            // Both references are picked by type alone, with no Id filter, unlike the child lists
            // built in the other mappers.
            movimentacaoReferenciada.MovimentacaoNfp = objects.To<MovimentacaoNfp>();
            movimentacaoReferenciada.MovimentacaoDocumentoReferenciado = objects.To<MovimentacaoDocumentoRef>();
            return movimentacaoReferenciada;
        }
    }
}
