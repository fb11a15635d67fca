/*
 * Reduces query rows to one LoteMedicamento per Id, and the Medicamento mapper selects lots of
 * this type by MedicamentoId.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionLoteMedicamento : MapperBaseProjection<LoteMedicamento>
    {
        public override IEnumerable<LoteMedicamento> Get(IEnumerable<object[]> allObjs)
        {
            // Duplicates from repeated joined rows collapse into the first instance seen.
            return
                allObjs.SelectMany(x => x).OfType<LoteMedicamento>().GroupBy(x => x.Id)
                    .Select(x => x.FirstOrDefault());
        }
    }
}
