/*
 * Fetches one page of Movimentacao records through ConsultarPagina, runs Preencher over them, and
 * returns them in a new Page.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Data.Core;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    public partial class MovimentacaoRepositoryRead : RepositoryEmpresaRead<Movimentacao>, IMovimentacaoRepositoryRead
    {
        public async Task<IPage<Movimentacao>> Paginar(ISpecification<Movimentacao> specification, string informacao, short pagina, int tamanho, SortType pSort, System.Linq.Expressions.Expression<Func<Movimentacao, object>> pOrderBy = null)
        {
            // Every argument, including a null pOrderBy, is passed on unchanged.
            var temp = await ConsultarPagina(specification, informacao, pagina, tamanho, pSort, pOrderBy);

            Movimentacao[] movimentacaoArray = temp.Lista.ToArray();
            // Preencher receives the same array the page will hold.
            Preencher(movimentacaoArray);

            // Page number and size come from the caller's arguments, not from temp.
            IPage<Movimentacao> result = new Page<Movimentacao>(pagina, tamanho, movimentacaoArray);

            return result;
        }
    }
}
