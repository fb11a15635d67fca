using System;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.AlteracoesRapidasModulo;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// Unlike the other services here, no Permissao attribute appears on any method, so access
    /// rests only on the class-level Protected attribute.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class AlteracaoRapidaModuleService : IAlteracaoRapidaModuleService, IReferenciaAdicionarService<AlteracaoRapidaDto>
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IAlteracaoRapidaAppService _alteracaoRapidaAppService;

        public AlteracaoRapidaModuleService(IAlteracaoRapidaAppService alteracaoRapidaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _usuarioIdentity = usuarioIdentity;
            _alteracaoRapidaAppService = alteracaoRapidaAppService;
        }

        /// <summary>
        /// Executa as alterações nos objetos em massa
        /// </summary>
        /// <param name="dto">Dto contendo os dados para alteração</param>
        /// <returns>Informações sobre o resultado da alteração</returns>
        public async Task<AlteracaoRapidaResultadoDto> Executar(AlteracaoRapidaDto dto)
        {
            // The result DTO carries an id, which Consultar can later use to read the outcome of
            // the bulk change again.
            return await _alteracaoRapidaAppService.Executar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Consulta o resultado da alteração rapida
        /// </summary>
        /// <param name="id">Identificador do resultado</param>
        /// <returns>O resultado da alteração rápida</returns>
        public AlteracaoRapidaResultadoDto Consultar(string id)
        {
            // This call is synchronous and sends no user identity, so any caller that holds the id
            // reads the same result.
            return _alteracaoRapidaAppService.Consultar(id);
        }

        /// <summary>
        /// ObterDtoAsync - retorna os dados referentes ao dto.
        /// </summary>
        /// <returns>Os dados referentes ao dto</returns>
        public async Task<AlteracaoRapidaDto> ObterDtoAsync()
        {
            // The starting DTO is built for the current user, so what it offers may differ from
            // one user to another.
            return await _alteracaoRapidaAppService.ObterDto(_usuarioIdentity);
        }
    }
}
