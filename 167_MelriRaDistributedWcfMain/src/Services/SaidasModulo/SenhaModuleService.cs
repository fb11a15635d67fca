/*
 * Exposes senha operations over WCF by forwarding each call to ISenhaAppService. Adding and
 * announcing pass the injected user identity; situation lookup, the recent list and deleting all
 * do not. None of the methods declares a Permissao attribute, so only the class-level Protected
 * and ApplicationErrorHandler attributes apply. A new instance serves each request.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler, Protected]
    public class SenhaModuleService : ISenhaModuleService
    {
        private readonly ISenhaAppService _senhaAppService;

        private readonly IUsuarioIdentity _usuarioIdentity;

        public SenhaModuleService(ISenhaAppService senhaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _senhaAppService = senhaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// The anunciar flag goes to Adicionar together with the DTO, so adding and announcing can
        /// happen in one call.
        /// </summary>
        public async Task<SenhaDto> AdicionarAsync(SenhaDto dto, bool anunciar)
        {
            return await _senhaAppService.Adicionar(dto, anunciar, _usuarioIdentity);
        }

        public async Task<SenhaDto> AnunciarAsync(SenhaDto dto)
        {
            return await _senhaAppService.Anunciar(dto, _usuarioIdentity);
        }

        public async Task<SenhaDto> ConsultarSituacao(string senhaReferencia)
        {
          return await _senhaAppService.ConsultarSituacao(senhaReferencia);
        }

        /// <summary>
        /// numeroRegistros is forwarded as given; zero or negative values are not checked here.
        /// </summary>
        public async Task<IEnumerable<SenhaDto>> ObterUltimasSenhas(int numeroRegistros)
        {
            return await _senhaAppService.ObterUltimasSenhas(numeroRegistros);
        }

        /// <summary>
        /// Takes no argument and passes no identity.
        /// </summary>
        public void ExcluirTodas()
        {
           _senhaAppService.ExcluirTodas();
        }
    }
}
