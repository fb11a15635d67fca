/*
 * Exposes the consumer electronic invoice (NFC-e) operations of one WCF endpoint. Each operation
 * forwards its arguments to INotaFiscalConsumidorEletronicaAppService and returns that service's
 * result unchanged, and the class adds no logic or error handling of its own. Most calls append
 * the injected IUsuarioIdentity, so the application service decides per caller. Async operations
 * await the application service's task, and the rest call it synchronously. Both dependencies are
 * assigned once in the constructor and only read after that.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    /// <summary>
    /// PerCall creates a new instance for every request, so the two readonly fields belong to a
    /// single call even though ConcurrencyMode.Multiple is set. UseSynchronizationContext = false
    /// means WCF does not dispatch these operations onto a captured synchronization context. The
    /// class answers both the NFC-e contract and INotaFiscalEletronicaModuleService, so one
    /// implementation serves clients of either contract.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class NotaFiscalConsumidorEletronicaModuleService : INotaFiscalConsumidorEletronicaModuleService, INotaFiscalEletronicaModuleService
    {
        /// <summary>
        /// Receives every operation of this class. Its return values and exceptions reach the
        /// client as they are.
        /// </summary>
        private readonly INotaFiscalConsumidorEletronicaAppService _notaFiscalConsumidorEletronicaAppService;
        /// <summary>
        /// Passed whole to most application-service calls. The GZip XML fills,
        /// ObterNfceControleContingencia and ObterSituacaoAtualizada call without it, and
        /// ObterNfceComPendenciasTurno passes only two of its properties.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public NotaFiscalConsumidorEletronicaModuleService(INotaFiscalConsumidorEletronicaAppService notaFiscalConsumidorEletronicaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _notaFiscalConsumidorEletronicaAppService = notaFiscalConsumidorEletronicaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        public int ConsultarStatusServicoTipoDeEmissaoSelecionado()
        {
            return _notaFiscalConsumidorEletronicaAppService.ConsultarStatusServicoTipoDeEmissaoSelecionado(_usuarioIdentity);
        }

        public void AlterarTipoEmissao()
        {
            _notaFiscalConsumidorEletronicaAppService.AlterarTipoEmissao(_usuarioIdentity);
        }

        public async Task<IEnumerable<MovimentacaoDto>> EfetivarAsync(IEnumerable<MovimentacaoBaseDto> dto)
        {
            // The batch is forwarded as one call, and the resulting MovimentacaoDto sequence is
            // returned exactly as the application service built it.
            return await _notaFiscalConsumidorEletronicaAppService.Efetivar(dto, _usuarioIdentity);
        }

        public MovimentacaoDto EfetivarPreDocumentoFiscal(MovimentacaoDto dto)
        {
            return _notaFiscalConsumidorEletronicaAppService.EfetivarPreDocumento(dto, _usuarioIdentity);
        }

        public MovimentacaoDto PreencherXmlTextoAutorizadoNfceCompactadoGZip(MovimentacaoDto dto)
        {
            // Takes only the DTO and no user identity. The authorized XML is filled in by the
            // application service and returned on the DTO it gives back.
            return _notaFiscalConsumidorEletronicaAppService.PreencherXmlTextoAutorizadoNfceCompactadoGZip(dto);
        }

        public MovimentacaoDto PreencherXmlTextoAutorizadoNfceCanceladaCompactadoGZip(MovimentacaoDto dto)
        {
            return _notaFiscalConsumidorEletronicaAppService.PreencherXmlTextoAutorizadoNfceCanceladaCompactadoGZip(dto);
        }

        public MovimentacaoDto EfetivarPreDocumentoComAtualizacao(string movimentacaoReferencia)
        {
            // The third argument is always the literal false, so callers of this endpoint cannot
            // set that flag. To allow true, the contract would need a new parameter.
            return _notaFiscalConsumidorEletronicaAppService.EfetivarPreDocumentoComAtualizacao(movimentacaoReferencia, _usuarioIdentity, false);
        }

        public async Task<MovimentacaoDto> ConsultarSituacao(MovimentacaoBaseDto dto)
        {
            return await _notaFiscalConsumidorEletronicaAppService.ConsultarSituacao(dto, _usuarioIdentity);
        }

        public async Task<MovimentacaoDto> AdicionarHistoricoAsync(HistoricoDto historicoDto)
        {
            return await _notaFiscalConsumidorEletronicaAppService.AdicionarHistorico(historicoDto, _usuarioIdentity);
        }

        /// <summary>
        /// Returns an int count that is computed entirely by the application service for the
        /// current identity.
        /// </summary>
        public int QuantidadeDocumentosEmitidosEmContingencia()
        {
            return _notaFiscalConsumidorEletronicaAppService.QuantidadeDocumentosEmitidosEmContingencia(_usuarioIdentity);
        }

        public IEnumerable<ResumoNfceTransmitidaDto> EfetivarDocumentosEmitidosEmContingencia()
        {
            // Runs the contingency batch synchronously inside this request. Each transmitted
            // document is reported back as a ResumoNfceTransmitidaDto.
            return _notaFiscalConsumidorEletronicaAppService.EfetivarDocumentosEmitidosEmContingencia(_usuarioIdentity);
        }

        public ResumoNfceAssinadaDto ObterXmlNfceAssinado(MovimentacaoDto dto)
        {
            return _notaFiscalConsumidorEletronicaAppService.ObterXmlNfceAssinado(dto, _usuarioIdentity);
        }

        public MovimentacaoDto EfetivarNfceComBaseNoXmlEnviado(MovimentacaoDto dto, string xmlNfce)
        {
            // The client-supplied XML string is forwarded unchanged next to the DTO. No parsing or
            // checks happen at this layer.
            return _notaFiscalConsumidorEletronicaAppService.EfetivarNfceComBaseNoXmlEnviado(dto, xmlNfce, _usuarioIdentity);
        }

        public ResumoNfceAssinadaDto ObterXmlCancelamentoNfceAssinado(HistoricoDto historicoDto)
        {
            return _notaFiscalConsumidorEletronicaAppService.ObterXmlCancelamentoNfceAssinado(historicoDto, _usuarioIdentity);
        }

        public MovimentacaoDto AtualizarSituacaoNfceCancelada(string movimentacaoReferencia, string xmlCancelamentoNfce)
        {
            return _notaFiscalConsumidorEletronicaAppService.AtualizarSituacaoNfceCancelada(movimentacaoReferencia, xmlCancelamentoNfce, _usuarioIdentity);
        }

        public MovimentacaoDto AtualizarPreDocumento(string movimentacaoReferencia)
        {
            return _notaFiscalConsumidorEletronicaAppService.AtualizarPreDocumento(movimentacaoReferencia, _usuarioIdentity);
        }

        public async Task<MovimentacaoDto> CancelarDocumentoPorSubstituicao(CancelamentoPorSubstituicaoDto cancelamento)
        {
            return await _notaFiscalConsumidorEletronicaAppService.CancelarDocumentoPorSubstituicao(cancelamento, _usuarioIdentity);
        }

        public void RecriarXml(MovimentacaoBaseDto dto)
        {
            _notaFiscalConsumidorEletronicaAppService.RecriarXml(dto, _usuarioIdentity);
        }

        public async Task<IEnumerable<MovimentacaoBaseDto>> ObterNfceComPendenciasTurno(string turnoid, DateTime dataHoraInicial, DateTime dataHoraFinal)
        {
            // The identity object is not passed here. Its NomeUsuario and IdEmpresa are read on
            // this request's instance and sent as separate arguments, together with the turn id
            // and the start and end date/time bounds.
            return await _notaFiscalConsumidorEletronicaAppService.ObterNfceComPendenciasTurno(turnoid, dataHoraInicial, dataHoraFinal,
                _usuarioIdentity.NomeUsuario, _usuarioIdentity.IdEmpresa);
        }

        public bool VerificarExistenciaMovimentacaoAguardandoComAbastecimento(string idAbastecimento)
        {
            return _notaFiscalConsumidorEletronicaAppService.VerificarExistenciaMovimentacaoAguardandoComAbastecimento(idAbastecimento, _usuarioIdentity);
        }

        public MovimentacaoDto ObterNfceControleContingencia(string controleContingencia)
        {
            // Lookup by contingency control value alone. There is no identity argument, so nothing
            // about the caller reaches the application service.
            return _notaFiscalConsumidorEletronicaAppService.ObterNfceControleContingencia(controleContingencia);
        }

        public SituacaoMovimentacaoDto ObterSituacaoAtualizada(string referenciaMovimentacao)
        {
            return _notaFiscalConsumidorEletronicaAppService.ObterSituacaoAtualizada(referenciaMovimentacao);
        }

        public IEnumerable<ResumoNfceTransmitidaDto> EfetivarDocumentosRejeitados(IEnumerable<string> idsMovimentacoes)
        {
            // The list of movement ids is handed on as given. Empty lists and duplicate ids are
            // left to the application service.
            return _notaFiscalConsumidorEletronicaAppService.EfetivarDocumentosRejeitados(idsMovimentacoes, _usuarioIdentity);
        }

        public IEnumerable<ResumoNfceTransmitidaDto> ObterMovimentacoesRejeitadas()
        {
            return _notaFiscalConsumidorEletronicaAppService.ObterMovimentacoesRejeitadas(_usuarioIdentity);
        }
    }
}
