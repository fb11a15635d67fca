/*
 * Extends the company-scoped read repository for Bico with a paged text search scoped by an
 * IUsuarioIdentity and a price lookup by a string id. The search defaults to page 1, size
 * int.MaxValue, ascending order and a null pOrderBy. ObterPrecoVigente returns a plain decimal, so
 * it has no null result.
 */
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    public interface IBicoRepositoryRead : IRepositoryEmpresaRead<Bico>
    {
        Task<IPage<Bico>> Find(ISpecification<Bico> specification, string informacao, IUsuarioIdentity usuarioIdentity, short pagina = 1, int tamanho = int.MaxValue,
            SortType pSort = SortType.Asc, Expression<System.Func<Bico, object>> pOrderBy = null);

        decimal ObterPrecoVigente(string idBico);
    }
}
