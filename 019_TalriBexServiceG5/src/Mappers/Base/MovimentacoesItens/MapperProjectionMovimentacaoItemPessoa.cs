/*
 * Returns the distinct MovimentacaoItemPessoa objects, by Id, found in the rows; ToList runs the
 * query at once, so the result is a built list rather than a deferred sequence.
 */
namespace TalriBex.ServiceG5.Mappers.Base.MovimentacoesItens
{
    using TalriBex.Dapper.Framework.Mapper;
    using TalriBex.ServiceG5.Objects.Movimentacoes;
    using System.Collections.Generic;
    using System.Linq;

    public class MapperProjectionMovimentacaoItemPessoa : MapperBaseProjection<MovimentacaoItemPessoa>
    {
        public override IEnumerable<MovimentacaoItemPessoa> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<MovimentacaoItemPessoa>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault()).ToList();
        }
    }
}
