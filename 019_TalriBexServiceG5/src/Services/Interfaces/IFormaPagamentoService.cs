/*
 * Contract for asynchronously fetching the list of payment methods as FormaPagamento records.
 */
using TalriBex.ServiceG5.Objects.FormasPagamento;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IFormaPagamentoService
    {
        Task<IEnumerable<FormaPagamento>> ObterListaDeFormasPagamento();
    }
}
