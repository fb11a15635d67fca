/*
 * Serves price-table searches by forwarding the filter, search text, user and paging to the
 * company product/service repository. Its results are repackaged as ItemTabelaPrecoPesquisa
 * entries, each holding a price and a product/service with no operation type.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class TabelaPrecoRepositoryRead : RepositoryRead<TabelaPreco>, 
                                             ITabelaPrecoRepositoryRead
    {
        /// <summary>
        /// Injected through the constructor; all search work is delegated to it.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        public TabelaPrecoRepositoryRead(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        public async Task<IPage<ItemTabelaPrecoPesquisa>> Find(ISpecification<ProdutoServico> specification,
                                                               string informacao,
                                                               IUsuarioIdentity usuarioIdentity,
                                                               short pagina = 1,
                                                               int tamanho = int.MaxValue)
        {
            // Paging arguments pass through unchanged, so pagina and tamanho have the same meaning
            // and defaults as in the underlying Find.
            var lista = await _produtoServicoEmpresaRepositoryRead.Find(specification, informacao, usuarioIdentity, pagina, tamanho);

            // OfType keeps only elements implementing IProdutoServicoEmpresa and drops nulls. The
            // new page reuses the requested pagina and tamanho. The cast gives null a type so the
            // constructor taking ITipoOperacao is chosen.
            return new Page<ItemTabelaPrecoPesquisa>(pagina, tamanho, lista.Lista.OfType<IProdutoServicoEmpresa>().Select(x =>
                new ItemTabelaPrecoPesquisa(x.Preco, x.ProdutoServico, (ITipoOperacao)null)));
        }
    }
}
