/*
 * Collapses the objects of multi-mapped query rows into distinct Observacao instances. It flattens
 * the rows, drops every value that is not an Observacao, and keeps the first instance seen for
 * each Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesEstaduais
{
    public class MapperProjectionObservacao : MapperBaseProjection<Observacao>
    {
        
        public override IEnumerable<Observacao> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<Observacao>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
