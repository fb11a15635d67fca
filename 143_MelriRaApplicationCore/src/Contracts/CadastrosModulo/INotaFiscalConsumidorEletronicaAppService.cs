/*
 * Declares the NFC-e contract on top of the generic electronic invoice contract for
 * MovimentacaoDto. It covers contingency handling, signed-XML round trips, cancellation by
 * substitution, rejected document retries and shift pending checks. Several members come in pairs:
 * one produces data and a later call consumes it.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface INotaFiscalConsumidorEletronicaAppService : INotaFiscalEletronicaAppService<MovimentacaoDto>
    {
        /// <summary>
        /// Returns an int status for the currently selected emission type; AlterarTipoEmissao
        /// switches that type for the caller's identity.
        /// </summary>
        int ConsultarStatusServicoTipoDeEmissaoSelecionado(IUsuarioIdentity usuarioIdentity);

        void AlterarTipoEmissao(IUsuarioIdentity usuarioIdentity);

        MovimentacaoDto EfetivarPreDocumento(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Counts contingency documents; EfetivarDocumentosEmitidosEmContingencia processes them
        /// and returns one summary per document it handled.
        /// </summary>
        int QuantidadeDocumentosEmitidosEmContingencia(IUsuarioIdentity usuarioIdentity);

        IEnumerable<ResumoNfceTransmitidaDto> EfetivarDocumentosEmitidosEmContingencia(IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Fills the authorised XML text in GZip-compressed form on the given DTO and returns it;
        /// the next member does the same for the cancelled XML.
        /// </summary>
        MovimentacaoDto PreencherXmlTextoAutorizadoNfceCompactadoGZip(MovimentacaoDto dto);

        MovimentacaoDto PreencherXmlTextoAutorizadoNfceCanceladaCompactadoGZip(MovimentacaoDto dto);

        /// <summary>
        /// The trailing flag defaults to false; it is meant to be set when the call is part of
        /// effectivating contingency documents.
        /// </summary>
        MovimentacaoDto EfetivarPreDocumentoComAtualizacao(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity, bool efetivandoDocumentosEmitidosEmContingencia = false);

        /// <summary>
        /// Produces a signed XML summary that pairs with EfetivarNfceComBaseNoXmlEnviado, which
        /// receives the sent XML text back together with the DTO.
        /// </summary>
        ResumoNfceAssinadaDto ObterXmlNfceAssinado(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity);

        MovimentacaoDto EfetivarNfceComBaseNoXmlEnviado(MovimentacaoDto dto, string xmlNfce, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Produces a signed cancellation XML from a history entry. AtualizarSituacaoNfceCancelada
        /// then receives the movement reference and that cancellation XML to update the record.
        /// </summary>
        ResumoNfceAssinadaDto ObterXmlCancelamentoNfceAssinado(HistoricoDto historicoDto, IUsuarioIdentity usuarioIdentity);

        MovimentacaoDto AtualizarSituacaoNfceCancelada(string movimentacaoReferencia, string xmlCancelamentoNfce, IUsuarioIdentity usuarioIdentity);

        MovimentacaoDto AtualizarPreDocumento(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity);

        Task<MovimentacaoDto> CancelarDocumentoPorSubstituicao(CancelamentoPorSubstituicaoDto cancelamento, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Filters by shift id, a start and end timestamp, a user name and a company id string
        /// instead of an IUsuarioIdentity.
        /// </summary>
        Task<IEnumerable<MovimentacaoBaseDto>> ObterNfceComPendenciasTurno(string turnoId, System.DateTime dataHoraInicial, System.DateTime dataHoraFinal, string nomeUsuario, string idEmpresa);

        bool VerificarExistenciaMovimentacaoAguardandoComAbastecimento(string idAbastecimento, IUsuarioIdentity usuarioIdentity);

        MovimentacaoDto ObterNfceControleContingencia(string controleContingencia);

        SituacaoMovimentacaoDto ObterSituacaoAtualizada(string referenciaMovimentacao);

        /// <summary>
        /// Retries a chosen set of rejected movements by id; ObterMovimentacoesRejeitadas lists
        /// candidates in the same ResumoNfceTransmitidaDto shape.
        /// </summary>
        IEnumerable<ResumoNfceTransmitidaDto> EfetivarDocumentosRejeitados(IEnumerable<string> idsMovimentacoes, IUsuarioIdentity usuarioIdentity);

        IEnumerable<ResumoNfceTransmitidaDto> ObterMovimentacoesRejeitadas(IUsuarioIdentity usuarioIdentity);
    }
}
