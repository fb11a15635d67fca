/*
 * Loads cost centres from Firebird with the FinanceirosQuery.CentroCusto query and a projection
 * mapper, then gives the raw CenCusto rows to a CentroCustoLista, which turns them into the
 * returned CentroCusto objects. Nothing is cached, so every call runs the query again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceAdmG4.Mappers;
using TalriBex.ServiceAdmG4.Objects.CentroCustos;
using TalriBex.ServiceAdmG4.Queries;
using TalriBex.ServiceAdmG4.Services.Interfaces;

namespace TalriBex.ServiceAdmG4.Services
{
    public class CentroCustoService : ICentroCustoService
    {
        private readonly FirebirdContext _firebirdContext;

        public CentroCustoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Objects.CentroCustos.CentroCusto>> ObterListaDeCentrosDeCusto()
        {
            // Rows arrive as CenCusto and become CentroCusto only through AdicionarCentrosCustos
            // below.
            var centroCustos = await _firebirdContext.QueryAsync<Objects.CentroCustos.CenCusto>(FinanceirosQuery.CentroCusto, new MapperProjectionCentroCusto());

            var centroCustoLista = new CentroCustoLista();
            centroCustoLista.AdicionarCentrosCustos(centroCustos);

            return centroCustoLista.CentrosCustos;
        }
    }
}
