/*
 * Deduplicates TributacaoPisEntrada objects by Id across the query rows and links each to the
 * CstPisCofins that matches its CstPisCofinsId.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesFederais
{
    public class MapperProjectionTributacaoPisEntrada : MapperBaseProjection<TributacaoPisEntrada>
    {
        public override IEnumerable<TributacaoPisEntrada> Get(IEnumerable<object[]> allObjs)
        {
            // Keeps only TributacaoPisEntrada items and takes the first of each Id group.
            return allObjs.SelectMany(x => x).OfType<TributacaoPisEntrada>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        public override TributacaoPisEntrada Map(TributacaoPisEntrada tributacaoPisEntrada, params object[] objects)
        {
            // The CstPisCofins is looked up among this row's objects by the CstPisCofinsId key.
            tributacaoPisEntrada.CstPisCofins = objects.To<CstPisCofins>(x => x.Id == tributacaoPisEntrada.CstPisCofinsId);

            return tributacaoPisEntrada;
        }
    }
}
