/*
 * Exposes the recipient-manifestation application service over WCF, passing each operation
 * straight through. These cover searches, document consultation, status checks, history entries,
 * an NSU reset and period reports. All but the access-key check append the caller's identity as
 * the last argument. Instances are created per call, so the injected service and identity belong
 * to a single request. No operation transforms its input or output; results and exceptions come
 * back from the app service as they are.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.EntradasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ManifestacaoDestinatarioModuleService : IManifestacaoDestinatarioModuleService

    {
        private readonly IManifestacaoDestinatarioAppService _manifestacaoDestinatarioAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ManifestacaoDestinatarioModuleService(IManifestacaoDestinatarioAppService manifestacaoDestinatarioAppService, IUsuarioIdentity usuarioIdentity)
        {
            _manifestacaoDestinatarioAppService = manifestacaoDestinatarioAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Returns the app-service task itself instead of awaiting it, and the caller observes the
        /// same result or fault either way.
        /// </summary>
        public Task<PaginaEntityDto> PesquisarManifestacoesDestinatarioAsync(PesquisaDto pesquisaDto)
        {
            return _manifestacaoDestinatarioAppService.PesquisarManifestacoesDestinatarioAsync(pesquisaDto, _usuarioIdentity);
        }

        public async Task<IEnumerable<ManifestacaoDestinatarioDto>> ConsultarDocumentos()
        {
            return await _manifestacaoDestinatarioAppService.ConsultarDocumentos(_usuarioIdentity);
        }

        public async Task<ManifestacaoDestinatarioDto> AdicionarHistoricoAsync(HistoricoManifestacaoDestinatarioDto historico)
        {
            return await _manifestacaoDestinatarioAppService.AdicionarHistoricoAsync(historico, _usuarioIdentity);
        }

        public async Task<ManifestacaoDestinatarioDto> ConsultarSituacao(string id, string chaveAcesso, int codigoIbge, string cnpj)
        {
            return await _manifestacaoDestinatarioAppService.ConsultarSituacao(id, chaveAcesso, codigoIbge, cnpj, _usuarioIdentity);
        }

        /// <summary>
        /// Returns nothing, so a caller learns of a failure only through an exception raised by the
        /// app service.
        /// </summary>
        public void ZerarNsuNfe()
        {
            _manifestacaoDestinatarioAppService.ZerarNsuNfe(_usuarioIdentity);
        }

        public async Task<PaginaEntityDto> PesquisarAvancadoAsync(PesquisaDto pesquisaDto)
        {
            return await _manifestacaoDestinatarioAppService.PesquisarAvancado(pesquisaDto, _usuarioIdentity);
        }

        /// <summary>
        /// The only operation in this class that does not pass the caller identity; the lookup
        /// depends on the access key alone.
        /// </summary>
        public async Task<ManifestacaoDestinatarioDto> VerificarNotaJaCadastradaPorChaveAcesso(string chaveAcesso)
        {
            return await _manifestacaoDestinatarioAppService.VerificarNotaJaCadastradaPorChaveAcesso(chaveAcesso);
        }

        /// <summary>
        /// The app-service call returns the report rows directly rather than a task.
        /// Task.Factory.StartNew therefore runs it on a separate task so the contract can return
        /// something awaitable. The two dates and the consolidado flag pass through unchanged.
        /// </summary>
        public Task<IEnumerable<ManifestacaoDestinatarioRelatorioDto>> ObterManifestacoesDestinatarioPorPeriodo(DateTime dataInicial, DateTime dataFinal, bool consolidado)
            => Task.Factory.StartNew(() => _manifestacaoDestinatarioAppService.ObterManifestacoesDestinatarioPorPeriodo(dataInicial, dataFinal, consolidado, _usuarioIdentity));
    }
}
