/*
 * Deduplicates TributacaoCofinsSaida objects from the query rows by Id, then links each one to its
 * CstPisCofins chosen from the objects passed to Map.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesFederais
{
    public class MapperProjectionTributacaoCofinsSaida : MapperBaseProjection<TributacaoCofinsSaida>
    {
        public override IEnumerable<TributacaoCofinsSaida> Get(IEnumerable<object[]> allObjs)
        {
            // Rows [T(5), C], [T'(5), C] collapse to T alone, so the same Id is never linked
            // twice.
            return allObjs.SelectMany(x => x).OfType<TributacaoCofinsSaida>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        public override TributacaoCofinsSaida Map(TributacaoCofinsSaida tributacaoCofinsSaida, params object[] objects)
        {
            // The lookup matches on the CstPisCofinsId foreign key. The incoming instance is
            // changed in place and returned.
            tributacaoCofinsSaida.CstPisCofins = objects.To<CstPisCofins>(x => x.Id == tributacaoCofinsSaida.CstPisCofinsId);

            return tributacaoCofinsSaida;
        }
    }
}
