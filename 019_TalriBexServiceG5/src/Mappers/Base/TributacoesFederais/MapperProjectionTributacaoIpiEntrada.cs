/*
 * Deduplicates TributacaoIpiEntrada objects by Id across the query rows and attaches to each the
 * CstIpi whose Id matches its CstIpiId.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesFederais
{
    public class MapperProjectionTributacaoIpiEntrada : MapperBaseProjection<TributacaoIpiEntrada>
    {
        public override IEnumerable<TributacaoIpiEntrada> Get(IEnumerable<object[]> allObjs)
        {
            // The first object seen for each Id is kept, and later copies from other rows are
            // dropped.
            return allObjs.SelectMany(x => x).OfType<TributacaoIpiEntrada>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        public override TributacaoIpiEntrada Map(TributacaoIpiEntrada tributacaoIpiEntrada, params object[] objects)
        {
            // The CstIpi is picked from the objects passed for this row. The same instance is
            // returned after the assignment.
            tributacaoIpiEntrada.CstIpi = objects.To<CstIpi>(x => x.Id == tributacaoIpiEntrada.CstIpiId);

            return tributacaoIpiEntrada;
        }
    }
}
