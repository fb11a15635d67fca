/*
 * Extracts TributacaoCofinsEntrada objects from query rows, one per Id. Map then links each to the
 * CstPisCofins whose Id equals its CstPisCofinsId.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesFederais
{
    public class MapperProjectionTributacaoCofinsEntrada : MapperBaseProjection<TributacaoCofinsEntrada>
    {
        public override IEnumerable<TributacaoCofinsEntrada> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<TributacaoCofinsEntrada>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        /// <summary>
        /// Only one reference is resolved here. The entity passed in is updated in place and
        /// returned.
        /// </summary>
        public override TributacaoCofinsEntrada Map(TributacaoCofinsEntrada tributacaoCofinsEntrada, params object[] objects)
        {
            tributacaoCofinsEntrada.CstPisCofins = objects.To<CstPisCofins>(x => x.Id == tributacaoCofinsEntrada.CstPisCofinsId);

            return tributacaoCofinsEntrada;
        }
    }
}
