/*
 * Deduplicates MovimentacaoIdentificacaoNfe objects from query rows by Id, and in Map gives each
 * one its list of MovimentacaoPessoaDownloadNfe children. Get returns a deferred sequence that
 * keeps the first instance per Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Linq;


namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoIdentificacaoNfe : MapperBaseProjection<MovimentacaoIdentificacaoNfe>
    {
        public override IEnumerable<MovimentacaoIdentificacaoNfe> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<MovimentacaoIdentificacaoNfe>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }


        public override MovimentacaoIdentificacaoNfe Map(MovimentacaoIdentificacaoNfe movimentacaoIdentificacaoNfe, params object[] objects)
        {
            // Only children whose MovimentacaoIdentificacaoNfeId equals this Id are kept, and the
            // new list replaces any previous value of the property.
            movimentacaoIdentificacaoNfe.MovimentacoesPessoaDownloadNfe = objects.ToAll<MovimentacaoPessoaDownloadNfe>(x => x.MovimentacaoIdentificacaoNfeId == movimentacaoIdentificacaoNfe.Id).ToList();
            return movimentacaoIdentificacaoNfe;
        }
    }
}
