/*
 * Read contract for Kit. Most lookups are scoped by a string empresaReferencia: an unpaged text
 * search, a paged text search and an exact fetch by codigoInterno. A count driven by
 * quantidadeDigitos completes the set.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public interface IKitRepositoryRead : IRepositoryRead<Kit>
    {
        IEnumerable<Kit> Find(ISpecification<Kit> specification, string informacao, string empresaReferencia);
        Kit ObterPorCodigoInterno(string codigoInterno, string empresaReferencia);
        /// <summary>
        /// Unlike the other members, this count takes no company argument.
        /// </summary>
        int ContarParaBalancaComCodigoInvalido(int quantidadeDigitos);

        /// <summary>
        /// The paged overload defaults to page 1, size int.MaxValue, ascending order and a null
        /// pOrderBy.
        /// </summary>
        Task<IPage<Kit>> Find(ISpecification<Kit> specification, string informacao, string empresaReferencia, short pagina = 1, int tamanho = int.MaxValue,
                    SortType pSort = SortType.Asc, Expression<System.Func<Kit, object>> pOrderBy = null);
    }
}
