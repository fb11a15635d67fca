/*
 * Declares an awaitable build of FormaPagamento items wrapped in Persistent, paired with an
 * awaitable save of that same wrapped sequence.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarFormaPagamentoService
    {
        Task<IEnumerable<Persistent<FormaPagamento>>> MontarListaFormasPagamento();
        Task SalvarListaFormasPagamento(IEnumerable<Persistent<FormaPagamento>> formasPagamento);
    }
}
