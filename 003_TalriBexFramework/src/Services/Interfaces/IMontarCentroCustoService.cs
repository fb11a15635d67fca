/*
 * Couples building a list of CentroCusto entries, each inside a Persistent wrapper, with saving
 * that same list through an awaitable call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarCentroCustoService
    {
        Task<IEnumerable<Persistent<CentroCusto>>> MontarListaCentroCustos();
        Task SalvarListaCentroCustos(IEnumerable<Persistent<CentroCusto>> centroCustos);
    }
}
