/*
 * Pairs an async build of AlteracaoPreco entries with an async save. The method names call them
 * price-sale calculation indices, and both methods share one Persistent element type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarIndiceCalculoPrecoVendaService
    {
        Task<IEnumerable<Persistent<AlteracaoPreco>>> MontarListaIndicesCalculosPrecoVenda();

        Task SalvarListaIndicesCalculosPrecoVenda(
            IEnumerable<Persistent<AlteracaoPreco>> alteracoesPreco);
    }
}
