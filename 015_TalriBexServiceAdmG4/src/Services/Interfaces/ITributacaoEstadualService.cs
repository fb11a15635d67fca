/*
 * Asynchronous contract that loads state taxation records, returned as ClFiscal objects.
 */
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface ITributacaoEstadualService
    {
        Task<IEnumerable<ClFiscal>> ObterListaDeTributacoesEstaduais();
    }
}
