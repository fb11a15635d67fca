/*
 * Email template contract composed from the generic CRUD, add, update, and active and inactive
 * search contracts. It adds only an asynchronous lookup by a string reference.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IEmailModeloAppService : ICrudAppService<EmailModeloDto>, IAdicionarAppService<EmailModeloDto>, IAtualizarAppService<EmailModeloDto>, IPesquisaAtivosAppService, IPesquisaInativosAppService
    {
        Task<EmailModeloDto> ObterPorReferencia(string referencia);
    }
}
