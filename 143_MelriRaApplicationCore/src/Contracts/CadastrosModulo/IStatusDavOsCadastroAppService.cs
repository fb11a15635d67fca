/*
 * Declares the service contract for StatusDavOsCadastroDto records. Add and active and inactive
 * search come from the base contracts. The contract also declares listing, asynchronous updates
 * and activation changes, and two synchronous setup operations that take no parameters.
 */
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IStatusDavOsCadastroAppService : IAdicionarAppService<StatusDavOsCadastroDto>, IPesquisaAtivosAppService, IPesquisaInativosAppService
    {
        IEnumerable<StatusDavOsCadastroDto> Obter();
        IEnumerable<StatusDavOsCadastroDto> ObterCadastrados();
        Task<StatusDavOsCadastroDto> Atualizar(StatusDavOsCadastroDto dto);
        /// <summary>
        /// A separate update entry point from Atualizar, with the same DTO in and out.
        /// </summary>
        Task<StatusDavOsCadastroDto> AtualizarAutomacaoWhatsApp(StatusDavOsCadastroDto dto);
        Task<StatusDavOsCadastroDto> Ativar(StatusDavOsCadastroDto dto);
        Task<StatusDavOsCadastroDto> Desativar(StatusDavOsCadastroDto dto);
        /// <summary>
        /// This and HidratarStatusDavOs take no arguments and return nothing, so callers cannot
        /// observe their outcome except through exceptions.
        /// </summary>
        void AdicionarCadastroInicial();
        void HidratarStatusDavOs();
    }
}
