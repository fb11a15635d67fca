/*
 * Contract for asynchronously fetching the list of fiscal operations as Cfop records.
 */
using TalriBex.ServiceG5.Objects.Cfops;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IOperacaoFiscalService
    {
        Task<IEnumerable<Cfop>> ObterListaDeOperacoesFiscais();
    }
}
