/*
 * Extends the company-scoped read repository for Tanque with two paged text searches and an
 * unpaged lookup by fuel id. The searches differ only in how the company scope arrives: a raw
 * empresaId string or an IUsuarioIdentity. Both default to page 1, size int.MaxValue, ascending
 * order and a null pOrderBy. Callers who omit the paging arguments therefore ask for one page of
 * up to int.MaxValue items.
 */
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    public interface ITanqueRepositoryRead : IRepositoryEmpresaRead<Tanque>
    {
        Task<IPage<Tanque>> Find(ISpecification<Tanque> specification, string informacao, string empresaId, short pagina = 1, int tamanho = int.MaxValue,
            SortType pSort = SortType.Asc, Expression<System.Func<Tanque, object>> pOrderBy = null);

        Task<IPage<Tanque>> Find(ISpecification<Tanque> specification, string informacao, IUsuarioIdentity usuarioIdentity, short pagina = 1, int tamanho = int.MaxValue,
            SortType pSort = SortType.Asc, Expression<System.Func<Tanque, object>> pOrderBy = null);

        /// <summary>
        /// Unlike the Find overloads, this lookup is synchronous, takes an ObjectId, and has no
        /// company or identity argument.
        /// </summary>
        IEnumerable<Tanque> ObterPorCombustivel(ObjectId idCombustivel);
    }
}
