/*
 * Exposes delivery operations as a WCF service. Each method forwards to IDeliveryAppService and
 * returns its result, passing the caller's IUsuarioIdentity, only its IdEmpresa, or nothing, as
 * the app-service signature takes it. No operation here carries a Permissao demand beyond the
 * class-level attributes. The Setar methods move a movimentação between delivery states and return
 * nothing, so a caller learns of a failure only through an exception.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using System.ServiceModel;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class DeliveryModuleService : IDeliveryModuleService
    {
        private readonly IDeliveryAppService _deliveryAppService;
        /// <summary>
        /// Held for the single call this instance serves; methods read either the whole identity or
        /// just its IdEmpresa.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public DeliveryModuleService(IDeliveryAppService deliveryAppService, IUsuarioIdentity usuarioIdentity)
        {
            _deliveryAppService = deliveryAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// The person id string goes through unchecked, so handling of null or empty ids is left to
        /// the application service.
        /// </summary>
        public async Task<DeliveryDto> ObterDadosInicializacaoDeliveryAsync(string idPessoa)
        {
            return await _deliveryAppService.ObterDadosInicializacaoDeliveryAsync(idPessoa, _usuarioIdentity);
        }

        public async Task<DeliveryDto> ObterNovaMovimentacaoAsync()
        {
            return await _deliveryAppService.ObterNovaMovimentacaoAsync(_usuarioIdentity);
        }

        public async Task<MovimentacaoDto> EfetivarAsync(MovimentacaoDto movimentacao)
        {
            return await _deliveryAppService.EfetivarAsync(movimentacao, _usuarioIdentity);
        }

        public async Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto movimentacao)
        {
            return await _deliveryAppService.AtualizarAsync(movimentacao, _usuarioIdentity);
        }

        /// <summary>
        /// Returns the application-service task without awaiting, so its result or fault reaches
        /// the caller unchanged; situacao is a raw int whose valid values the application service
        /// defines.
        /// </summary>
        public Task<IEnumerable<EntregaDeliveryDto>> ObterEntregasPorSituacaoAsync(int situacao, PesquisaDto pesquisa)
        {
            return _deliveryAppService.ObterEntregasPorSituacaoAsync(situacao, pesquisa, _usuarioIdentity);
        }

        /// <summary>
        /// Takes the movimentação id and the courier; SetarConcluido takes the same pair,
        /// SetarAguardando takes only the id, and SetarCancelado takes the id plus a reason.
        /// </summary>
        public void SetarSaiuEntrega(string movimentacaoId, PessoaDto entregador)
        {
            _deliveryAppService.SetarSaiuEntrega(movimentacaoId, entregador, _usuarioIdentity);
        }

        public void SetarConcluido(string movimentacaoId, PessoaDto entregador)
        {
            _deliveryAppService.SetarConcluido(movimentacaoId, entregador, _usuarioIdentity);
        }

        public void SetarAguardando(string movimentacaoId)
        {
            _deliveryAppService.SetarAguardando(movimentacaoId, _usuarioIdentity);
        }

        public void SetarCancelado(string movimentacaoId, string motivo)
        {
            _deliveryAppService.SetarCancelado(movimentacaoId, motivo, _usuarioIdentity);
        }

        public Task AdicionarEntregaAsync(EntregaDeliveryDto entregaDto)
        {
            return _deliveryAppService.AdicionarEntregaAsync(entregaDto, _usuarioIdentity);
        }

        public Task AtualizarEntregaAsync(EntregaDeliveryDto entregaDto)
        {
            return _deliveryAppService.AtualizarEntregaAsync(entregaDto, _usuarioIdentity);
        }

        /// <summary>
        /// The only call in this class that sends no identity data at all, so this layer does not
        /// narrow the courier list to the caller.
        /// </summary>
        public Task<IEnumerable<PessoaDto>> ObterEntregadoresAsync()
        {
            return _deliveryAppService.ObterEntregadoresAsync();
        }

        /// <summary>
        /// Only the caller's IdEmpresa travels with the delivery number, not the full identity.
        /// </summary>
        public async Task<MovimentacaoDto> ObterDavPorNumeroEntrega(long numeroEntrega)
        {
            return await _deliveryAppService.ObterDavPorNumeroEntrega(numeroEntrega, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Synchronous; returns the next restaurant delivery number as computed by the application
        /// service for this identity.
        /// </summary>
        public long ProximoNumeroDeliveryRestaurante()
        {
            return _deliveryAppService.ProximoNumeroDeliveryRestaurante(_usuarioIdentity);
        }

        /// <summary>
        /// params lets callers list numbers inline: ObterDeliveries(10, 11) arrives as a
        /// two-element array, and a call with no numbers sends an empty array.
        /// </summary>
        public async Task<IEnumerable<EntregaDeliveryDto>> ObterDeliveries(params long[] numeros)
        {
            return await _deliveryAppService.ObterDeliveries(_usuarioIdentity.IdEmpresa, numeros);
        }
    }
}
