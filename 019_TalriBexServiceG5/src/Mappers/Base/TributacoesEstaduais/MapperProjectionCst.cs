/*
 * Returns the Cst objects present in any result row, one per Id; the query is deferred, so each
 * enumeration of the result scans allObjs again.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesEstaduais
{
    public class MapperProjectionCst : MapperBaseProjection<Cst>
    {
        public override IEnumerable<Cst> Get(IEnumerable<object[]> allObjs) => allObjs
                    .SelectMany(x => x)
                    .OfType<Cst>()
                    .GroupBy(x => x.Id)
                    .Select(x => x.FirstOrDefault());
    }
}
