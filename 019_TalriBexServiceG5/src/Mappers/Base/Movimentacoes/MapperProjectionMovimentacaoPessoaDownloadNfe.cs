/*
 * Pulls the MovimentacaoPessoaDownloadNfe instances out of query rows, ignoring other types, and
 * collapses repeats sharing an Id into the first one seen; the result stays a deferred query.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoPessoaDownloadNfe : MapperBaseProjection<MovimentacaoPessoaDownloadNfe>
    {
        public override IEnumerable<MovimentacaoPessoaDownloadNfe> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<MovimentacaoPessoaDownloadNfe>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
