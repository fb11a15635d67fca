/*
 * Declares two asynchronous fetches that each return one ProdutoServicoEmpresaListaConversao
 * wrapper, not an IEnumerable.
 */
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IProdutoServicoEmpresaAppService
    {
        Task<ProdutoServicoEmpresaListaConversao> ObterListaComponentesProdutosServicosEmpresa();

        /// <summary>
        /// The default implementation in this document completes both methods with null.
        /// </summary>
        Task<ProdutoServicoEmpresaListaConversao> ObterListaProdutosServicosEmpresa();
    }
}
