/*
 * Reduces the rows of a multi-type query result to the distinct CodigoFiscalTributario objects
 * found in them, keeping one instance per Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.CodigosFiscaisTributarios;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionCodigoFiscalTributario : MapperBaseProjection<CodigoFiscalTributario>
    {
        public override IEnumerable<CodigoFiscalTributario> Get(IEnumerable<object[]> allObjs)
        {
            // Flattens every row, keeps only CodigoFiscalTributario items and takes the first of
            // each Id. For example, rows [A(1)], [A'(1), B(2)] give A, then B.
            return allObjs.SelectMany(x => x).OfType<CodigoFiscalTributario>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
