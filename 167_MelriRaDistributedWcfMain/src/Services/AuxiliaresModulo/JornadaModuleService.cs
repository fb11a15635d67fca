using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// Every call is scoped to the company of the current user through IdEmpresa.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class JornadaModuleService : IJornadaModuleService, IPesquisarAtivos
    {
        private readonly IJornadaAppService _jornadaAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public JornadaModuleService(IJornadaAppService jornadaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _jornadaAppService = jornadaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Abre uma jornada
        /// </summary>
        /// <param name="jornada">Jornada</param>
        [Permissao(SecurityAction.Demand, Modulo = 76, Direito = (int)DireitoAcessoTurnos.AbrirJornada)]
        public async Task Abrir(JornadaDto jornada)
        {
            // Only the company id is passed on, not the whole identity, so which user opened the
            // shift is not sent from here.
            await _jornadaAppService.Abrir(jornada, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Fecha uma jornada
        /// </summary>
        /// <param name="jornada">Jornada</param>
        [Permissao(SecurityAction.Demand, Modulo = 76, Direito = (int)DireitoAcessoTurnos.AbrirJornada)]
        public async Task Fechar(JornadaDto jornada)
        {
            // Closing a shift demands the same AbrirJornada right as opening one.
            await _jornadaAppService.Fechar(jornada, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Obtém os dados para abertura da jornada
        /// </summary>
        /// <returns>Os dados para abertura da jornada</returns>
        public JornadaDto ObterDadosAberturaJornada()
        {
            // No rights check and a synchronous call; it returns the default values shown when a
            // new shift is opened.
            return _jornadaAppService.ObterDadosAberturaJornada(_usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Obtém os dados de jornada que está aberta
        /// </summary>
        /// <returns>Os dados jornada que está aberta</returns>
        public async Task<JornadaDto> ObterJornadaAberta()
        {
            // What is returned when no shift is open is up to the application service.
            return await _jornadaAppService.ObterJornadaAberta(_usuarioIdentity.IdEmpresa);
        }

        /// <summary> 
        /// Pesquisa um página de entity ativo 
        /// </summary> 
        /// <param name="informacao">Informação para filtragem</param> 
        /// <param name="pagina">Página de informações desejada</param> 
        /// <param name="tamanho">Quantidade de entidades retornadas</param> 
        /// <returns>Uma página de entity ativo </returns>
        [Permissao(SecurityAction.Demand, Modulo = 76, Direito = (int)DireitoAcessoTurnos.PesquisaJornada)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // The cast assumes the shift application service also implements the company search
            // interface; otherwise an InvalidCastException is thrown.
            return await ((IPesquisaAtivosEmpresaAppService)_jornadaAppService).PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

    }
}
