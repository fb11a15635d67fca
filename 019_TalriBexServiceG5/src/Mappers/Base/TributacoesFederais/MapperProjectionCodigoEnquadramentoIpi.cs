/*
 * Reduces flattened query rows to the CodigoEnquadramentoIpi objects they contain, keeping only
 * the first object seen for each Id, so repeated join rows collapse.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesFederais
{
    public class MapperProjectionCodigoEnquadramentoIpi : MapperBaseProjection<CodigoEnquadramentoIpi>
    {
        
        public override IEnumerable<CodigoEnquadramentoIpi> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<CodigoEnquadramentoIpi>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
