/*
 * Pulls CstPisCofins objects from query rows and removes duplicates by Id, keeping the first
 * instance of each.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesFederais
{
    public class MapperProjectionCstPisCofins : MapperBaseProjection<CstPisCofins>
    {
        public override IEnumerable<CstPisCofins> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<CstPisCofins>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
