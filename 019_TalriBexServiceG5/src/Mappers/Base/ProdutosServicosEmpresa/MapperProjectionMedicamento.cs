/*
 * Projects query rows into distinct Medicamento entities and gives each one the LoteMedicamento
 * objects whose MedicamentoId equals its Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionMedicamento : MapperBaseProjection<Medicamento>
    {
        public override IEnumerable<Medicamento> Get(IEnumerable<object[]> allObjs)
        {
            // Grouping by Id keeps one instance per medicamento, so rows [M5, L1] and [M5, L2]
            // give a single M5.
            return
                allObjs.SelectMany(x => x).OfType<Medicamento>().GroupBy(x => x.Id)
                    .Select(x => x.FirstOrDefault());
        }

        public override Medicamento Map(Medicamento medicamento, params object[] objects)
        {
            // When the objects hold lots for MedicamentoId 5 and 7, medicamento 5 receives only
            // its own lots.
            medicamento.LoteMedicamentos = objects.ToAll<LoteMedicamento>(x => x.MedicamentoId == medicamento.Id);
            return medicamento;
        }
    }
}
