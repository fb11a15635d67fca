/*
 * Deduplicates TributacaoIpiSaida objects by Id across the query rows and links each one to the
 * CstIpi named by its CstIpiId.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesFederais
{
    public class MapperProjectionTributacaoIpiSaida : MapperBaseProjection<TributacaoIpiSaida>
    {
        public override IEnumerable<TributacaoIpiSaida> Get(IEnumerable<object[]> allObjs)
        {
            // Rows holding the same Id yield one object, the first encountered.
            return allObjs.SelectMany(x => x).OfType<TributacaoIpiSaida>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        public override TributacaoIpiSaida Map(TributacaoIpiSaida tributacaoIpiSaida, params object[] objects)
        {
            // The match is on the CstIpiId key. The method changes and returns the same instance
            // it receives.
            tributacaoIpiSaida.CstIpi = objects.To<CstIpi>(x => x.Id == tributacaoIpiSaida.CstIpiId);

            return tributacaoIpiSaida;
        }
    }
}
