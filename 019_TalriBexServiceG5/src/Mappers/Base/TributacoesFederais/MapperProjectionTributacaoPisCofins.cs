/*
 * Deduplicates TributacaoPisCofins objects by Id across the query rows, then fills in four related
 * records, covering PIS and COFINS on entry and on exit. Each related record is picked from the
 * row objects by its own foreign-key Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesFederais
{
    public class MapperProjectionTributacaoPisCofins : MapperBaseProjection<TributacaoPisCofins>
    {
        public override IEnumerable<TributacaoPisCofins> Get(IEnumerable<object[]> allObjs)
        {
            // For example, rows [P(3), X], [P'(3), Y] yield only P.
            return allObjs.SelectMany(x => x).OfType<TributacaoPisCofins>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        public override TributacaoPisCofins Map(TributacaoPisCofins tributacaoPisCofins, params object[] objects)
        {
            // Each of the four links uses its own key field on tributacaoPisCofins, so one
            // assignment does not depend on another.
            tributacaoPisCofins.TributacaoCofinsEntrada = objects.To<TributacaoCofinsEntrada>(x => x.Id == tributacaoPisCofins.TributacaoCofinsEntradaId);
            tributacaoPisCofins.TributacaoCofinsSaida = objects.To<TributacaoCofinsSaida>(x => x.Id == tributacaoPisCofins.TributacaoCofinsSaidaId);
            tributacaoPisCofins.TributacaoPisEntrada = objects.To<TributacaoPisEntrada>(x => x.Id == tributacaoPisCofins.TributacaoPisEntradaId);
            tributacaoPisCofins.TributacaoPisSaida = objects.To<TributacaoPisSaida>(x => x.Id == tributacaoPisCofins.TributacaoPisSaidaId); 

            // The same instance comes back with its four links set.
            return tributacaoPisCofins;
        }
    }
}
