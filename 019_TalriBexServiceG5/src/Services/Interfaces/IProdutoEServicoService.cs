/*
 * Contract for asynchronously fetching the list of products and services as ProdutoEServico
 * records.
 */
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IProdutoEServicoService
    {
        Task<IEnumerable<ProdutoEServico>> ObterListaDeProdutosEServicos();
    }
}
