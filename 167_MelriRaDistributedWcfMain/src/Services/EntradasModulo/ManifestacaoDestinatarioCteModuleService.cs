/*
 * Exposes the CT-e recipient manifestation operations as a WCF service. Each method forwards its
 * arguments to the injected application service and returns that service's result unchanged. Most
 * calls also pass the injected user identity, but the access-key check does not. The class keeps
 * no state beyond its two injected dependencies, so its calls need no particular order.
 */
using MelriRa.Application.Core.Contracts;
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.CadastrosModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using System.Security.Permissions;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts;

namespace MelriRa.Distributed.Wcf.Main.Services.EntradasModulo
{
    /// <summary>
    /// PerCall instancing builds a new service object for every operation, so even with
    /// ConcurrencyMode.Multiple no instance is shared between concurrent calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ManifestacaoDestinatarioCteModuleService : IManifestacaoDestinatarioCteModuleService
    {
        /// <summary>
        /// Both fields are set only in the constructor. The identity is never read here; it is only
        /// handed on to the application service.
        /// </summary>
        private readonly IManifestacaoDestinatarioCteAppService _manifestacaoDestinatarioCteAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ManifestacaoDestinatarioCteModuleService(IManifestacaoDestinatarioCteAppService manifestacaoDestinatarioCteAppService, IUsuarioIdentity usuarioIdentity)
        {
            _manifestacaoDestinatarioCteAppService = manifestacaoDestinatarioCteAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Returns the application service's task directly instead of awaiting it, so an exception
        /// thrown synchronously while starting the call propagates at once rather than inside the
        /// task.
        /// </summary>
        public Task<PaginaEntityDto> PesquisarManifestacoesDestinatarioCteAsync(PesquisaDto pesquisaDto)
        {
            return _manifestacaoDestinatarioCteAppService.PesquisarManifestacoesDestinatarioCteAsync(pesquisaDto, _usuarioIdentity);
        }

        public async Task<IEnumerable<ManifestacaoDestinatarioCteDto>> ConsultarDocumentos()
        {
            return await _manifestacaoDestinatarioCteAppService.ConsultarDocumentos(_usuarioIdentity);
        }

        public async Task<ManifestacaoDestinatarioCteDto> AdicionarHistoricoAsync(HistoricoManifestacaoDestinatarioCteDto historico)
        {
            return await _manifestacaoDestinatarioCteAppService.AdicionarHistoricoAsync(historico, _usuarioIdentity);
        }

        /// <summary>
        /// Synchronous and void: the caller gets no result, only the completion or fault of the
        /// forwarded call.
        /// </summary>
        public void ZerarNsuNfe()
        {
            _manifestacaoDestinatarioCteAppService.ZerarNsuNfe(_usuarioIdentity);
        }

        public async Task<PaginaEntityDto> PesquisarAvancadoAsync(PesquisaDto pesquisaDto)
        {
            return await _manifestacaoDestinatarioCteAppService.PesquisarAvancado(pesquisaDto, _usuarioIdentity);
        }

        /// <summary>
        /// The only operation here that forwards just its argument, the access key, with no user
        /// identity.
        /// </summary>
        public async Task<ManifestacaoDestinatarioCteDto> VerificarCteJaCadastradoPorChaveAcesso(string chaveAcesso)
        {
            return await _manifestacaoDestinatarioCteAppService.VerificarCteJaCadastradoPorChaveAcesso(chaveAcesso);
        }
    }
}
