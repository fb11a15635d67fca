/*
 * Holds two build-and-save pairs. Parcela items travel in the PersistentPagamentoRecebimento
 * wrapper, and Boleto items travel in the plain Persistent wrapper.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.PagamentosRecebimentos.Persistents;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarPagamentoRecebimentoService
    {
        Task<IEnumerable<PersistentPagamentoRecebimento<Parcela>>> MontarListaPagamentosRecebimentos();
        Task SalvarListaPagamentosRecebimentos(
            IEnumerable<PersistentPagamentoRecebimento<Parcela>> parcelas);

        /// <summary>
        /// Within each pair, the list the Montar call returns has exactly the type its Salvar call
        /// accepts. The interface sets no order between the parcela pair and the boleto pair.
        /// </summary>
        Task<IEnumerable<Persistent<Boleto>>> MontarListaBoletos();

        Task SalvarListaBoletos(
            IEnumerable<Persistent<Boleto>> boletos);
    }
}
