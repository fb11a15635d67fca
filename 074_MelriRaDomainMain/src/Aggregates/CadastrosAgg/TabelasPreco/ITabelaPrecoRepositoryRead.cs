/*
 * Adds a paged search to the generic price table read repository, combining a ProdutoServico
 * specification, free text and the calling user's identity.
 */
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco
{
    public interface ITabelaPrecoRepositoryRead : IRepositoryRead<TabelaPreco>
    {
        /// <summary>
        /// If the caller gives no paging, pagina defaults to 1 and tamanho to int.MaxValue, so one
        /// page holds every match. Pagina is a short, which caps the page number at 32767.
        /// </summary>
        Task<IPage<ItemTabelaPrecoPesquisa>> Find(ISpecification<ProdutoServico> specification, string informacao, IUsuarioIdentity usuarioIdentity, short pagina = 1, int tamanho = int.MaxValue);
    }
}
