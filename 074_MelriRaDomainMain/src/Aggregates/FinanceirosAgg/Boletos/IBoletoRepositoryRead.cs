/*
 * Read repository for Boleto with an async paged Find, filtered by a specification, an informacao
 * string and the user identity.
 */
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos
{
    public interface IBoletoRepositoryRead : IRepositoryEmpresaRead<Boleto>, IRepositoryRead<Boleto>
    {
        /// <summary>
        /// A call that omits both paging arguments asks for page 1 with a size of int.MaxValue.
        /// </summary>
        Task<IPage<Boleto>> Find(ISpecification<Boleto> specification, string informacao,
                                 IUsuarioIdentity usuarioIdentity, short pagina = 1, int tamanho = int.MaxValue);
    }
}
