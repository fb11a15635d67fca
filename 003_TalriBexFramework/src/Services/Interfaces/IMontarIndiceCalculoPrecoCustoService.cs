/*
 * Pairs an async build of CalculoPrecoCusto entries with an async save. The method names call
 * these entries indices, and both methods use the same Persistent element type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarIndiceCalculoPrecoCustoService
    {
        Task<IEnumerable<Persistent<CalculoPrecoCusto>>> MontarListaIndicesCalculosPrecoCusto();

        Task SalvarListaIndicesCalculosPrecoCusto(
            IEnumerable<Persistent<CalculoPrecoCusto>> calculosPrecoCusto);
    }
}
