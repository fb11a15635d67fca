/*
 * Asynchronous contract that loads product-to-supplier relations as For_Estoque records.
 */
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IRelacaoProdutoFornecedorService
    {
        Task<IEnumerable<For_Estoque>> ObterListaRelacoesProdutoForencedor();
    }
}
