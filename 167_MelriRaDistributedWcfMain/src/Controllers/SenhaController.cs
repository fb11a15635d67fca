/*
 * Serves the senha panel operations as a WCF service, forwarding each call to
 * ISenhaMobileAppService. Reading the current senha, concluding, adding and deleting all pass the
 * caller's IUsuarioIdentity along. Listing the latest ones passes only the panel number and the
 * record count.
 */
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    /// <summary>
    /// PerCall creates a controller per request, so its fields are not shared between calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttpAttribute(Endpoint = "senhasmobile")]
    public class SenhaController : ISenhaController
    {
        private readonly ISenhaMobileAppService _senhaMobileAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public SenhaController(ISenhaMobileAppService senhaAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _senhaMobileAppService = senhaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        public async Task<ApiData<SenhaMobileDto>> ObterSenha(string numeroPainel) => await _senhaMobileAppService.ObterSenha(numeroPainel, _usuarioIdentity);

        public async Task<ApiData<bool>> Concluir(SenhaMobileDto dto) => await _senhaMobileAppService.Concluir(dto, _usuarioIdentity);

        public async Task<ApiData<string>> Adicionar(AdicionarSenhaDto adicionarSenhaDto) => await _senhaMobileAppService.Adicionar(adicionarSenhaDto, _usuarioIdentity);

        /// <summary>
        /// Takes no arguments besides the identity, so the scope of the deletion is left entirely
        /// to the app service.
        /// </summary>
        public async Task<ApiData<bool>> ExcluirTodas() => await _senhaMobileAppService.ExcluirTodas(_usuarioIdentity);

        /// <summary>
        /// numeroRegistros arrives as a string and is forwarded unconverted.
        /// </summary>
        public async Task<ApiData<IEnumerable<SenhaMobileDto>>> ObterUltimasSenhas(string numeroPainel, string numeroRegistros) => await _senhaMobileAppService.ObterUltimasSenhas(numeroPainel, numeroRegistros);
    }
}
