/*
 * Declares a WCF service contract that extends INotaFiscalEletronicaModuleService, so an endpoint
 * bound to it serves the inherited operations plus those listed here. Every operation here is
 * request-reply and declares ApplicationServiceError as its typed fault, so a failure the service
 * raises as FaultException<ApplicationServiceError> reaches the caller with that detail.
 * Synchronous and Task-returning operations sit side by side. The Task ones are dispatched as
 * task-based asynchronous operations, while the caller still sees one request and one reply.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Ecommerce;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    /// <summary>
    /// NoProtected is a custom marker from MelriRa.Distributed.Wcf.Core.Attributes, and its effect
    /// lives in the code that reads it. The iFood and romaneio contracts in this namespace carry
    /// Protected instead.
    /// </summary>
    [ServiceContract]
    [NoProtected]
    public interface INotaFiscalConsumidorEletronicaModuleService : INotaFiscalEletronicaModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        int ConsultarStatusServicoTipoDeEmissaoSelecionado();

        /// <summary>
        /// Returns void but is not marked IsOneWay, so the caller still waits for the reply and
        /// still receives any ApplicationServiceError fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AlterarTipoEmissao();

        /// <summary>
        /// Takes a sequence of MovimentacaoBaseDto and returns a sequence of MovimentacaoDto. The
        /// contract ties neither their counts nor their order together, so callers should not pair
        /// results with inputs by position.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDto>> EfetivarAsync(
            IEnumerable<MovimentacaoBaseDto> dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        MovimentacaoDto EfetivarPreDocumentoFiscal(MovimentacaoDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> AdicionarHistoricoAsync(HistoricoDto historicoDto);

        /// <summary>
        /// Returns only a count. The batch call below returns ResumoNfceTransmitidaDto summaries
        /// instead.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        int QuantidadeDocumentosEmitidosEmContingencia();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ResumoNfceTransmitidaDto> EfetivarDocumentosEmitidosEmContingencia();

        /// <summary>
        /// This operation and the next both take and return a MovimentacaoDto. The argument is
        /// serialized across the service boundary, so callers must use the returned instance to see
        /// anything the service filled in.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        MovimentacaoDto PreencherXmlTextoAutorizadoNfceCompactadoGZip(MovimentacaoDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        MovimentacaoDto PreencherXmlTextoAutorizadoNfceCanceladaCompactadoGZip(MovimentacaoDto dto);
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        MovimentacaoDto EfetivarPreDocumentoComAtualizacao(string movimentacaoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ResumoNfceAssinadaDto ObterXmlNfceAssinado(MovimentacaoDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        MovimentacaoDto EfetivarNfceComBaseNoXmlEnviado(MovimentacaoDto dto, string xmlNfce);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ResumoNfceAssinadaDto ObterXmlCancelamentoNfceAssinado(HistoricoDto historicoDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        MovimentacaoDto AtualizarSituacaoNfceCancelada(string movimentacaoReferencia, string xmlCancelamentoNfce);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        MovimentacaoDto AtualizarPreDocumento(string movimentacaoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> CancelarDocumentoPorSubstituicao(CancelamentoPorSubstituicaoDto cancelamento);

        /// <summary>
        /// The DateTime bounds are serialized together with their Kind, so mixing local and UTC
        /// values changes what the service receives. The contract does not say whether the bounds
        /// are inclusive.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoBaseDto>> ObterNfceComPendenciasTurno(string turnoid, System.DateTime dataHoraInicial, System.DateTime dataHoraFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool VerificarExistenciaMovimentacaoAguardandoComAbastecimento(string idAbastecimento);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        MovimentacaoDto ObterNfceControleContingencia(string controleContingencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        SituacaoMovimentacaoDto ObterSituacaoAtualizada(string referenciaMovimentacao);

        /// <summary>
        /// Takes the ids as strings and returns the same ResumoNfceTransmitidaDto type as
        /// EfetivarDocumentosEmitidosEmContingencia and ObterMovimentacoesRejeitadas.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ResumoNfceTransmitidaDto> EfetivarDocumentosRejeitados(IEnumerable<string> idsMovimentacoes);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ResumoNfceTransmitidaDto> ObterMovimentacoesRejeitadas();
    }
}
