/*
 * Both methods return a task that is already complete and whose result is null, so callers never
 * wait and must null-check the value before using it.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class ProdutoServicoEmpresaDefaultAppService : IProdutoServicoEmpresaAppService
    {
        public Task<ProdutoServicoEmpresaListaConversao> ObterListaComponentesProdutosServicosEmpresa()
        {
            // The cast gives Task.FromResult its type argument, because a bare null leaves nothing
            // to infer the type from.
            return Task.FromResult((ProdutoServicoEmpresaListaConversao)null);
        }

        public Task<ProdutoServicoEmpresaListaConversao> ObterListaProdutosServicosEmpresa()
        {
            return Task.FromResult((ProdutoServicoEmpresaListaConversao)null);
        }
    }
}
