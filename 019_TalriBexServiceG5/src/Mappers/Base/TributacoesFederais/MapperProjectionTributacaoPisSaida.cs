/*
 * Deduplicates TributacaoPisSaida objects by Id across the query rows and links each to its
 * CstPisCofins, matched on CstPisCofinsId.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesFederais
{
    public class MapperProjectionTributacaoPisSaida : MapperBaseProjection<TributacaoPisSaida>
    {
        public override IEnumerable<TributacaoPisSaida> Get(IEnumerable<object[]> allObjs)
        {
            // A repeated Id keeps its first occurrence, and the results follow the order in which
            // each Id first appears.
            return allObjs.SelectMany(x => x).OfType<TributacaoPisSaida>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        public override TributacaoPisSaida Map(TributacaoPisSaida tributacaoPisSaida, params object[] objects)
        {
            // The incoming instance is changed in place and returned.
            tributacaoPisSaida.CstPisCofins = objects.To<CstPisCofins>(x => x.Id == tributacaoPisSaida.CstPisCofinsId);

            return tributacaoPisSaida;
        }
    }
}
