using System.Threading;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Interfaces
{
    /// <summary>
    /// Interface de serviço MDF-e com métodos para gerar, encerrar e cancelar CIOT.
    /// </summary>
    public interface IMdfeService
    {
        /// <summary>
        /// Executa a declaração de uma operação de transporte para geração do CIOT a partir do XML do MDF-e,
        /// retornando a estrutura tipada correspondente ao serviço.
        /// </summary>
        /// <param name="xmlMdfe">Conteúdo XML texto do MDF-e.</param>
        /// <param name="cancellationToken">Token de cancelamento para a operação.</param>
        /// <param name="options">Opções para a prepatação do XML do MDF-e.</param>
        /// <returns>Resultado tipado com o <see cref="PefDeclaracaoOperacaoTransporteResponseDto"/> retornado pelo serviço.</returns>
        Task<Result<PefDeclaracaoOperacaoTransporteResponseDto>> GerarCiotMdfeAsync(
            Util.Configuracoes.Configuracao configuracao,
            string xmlMdfe,
            CancellationToken cancellationToken,
            PefDeclaracaoOptions options);

        /// <summary>
        /// Prepara (lê MDF-e, valida summary e gera requisição) para geração simples de CIOT conforme o TMS.
        /// </summary>
        /// <param name="xmlMdfe">Conteúdo XML do MDF-e</param>
        /// <param name="isHomologacao">Se a requisição é para homologação</param>
        /// <param name="options">Opções opcionais</param>
        Result<PefDeclaracaoPreparadaDto> PrepararCiotMdfe(
            string xmlMdfe,
            bool isHomologacao,
            PefDeclaracaoOptions options);

        /// <summary>
        /// Solicita o encerramento de um CIOT usando a estrutura tipada enviada pelo chamador.
        /// </summary>
        /// <param name="codigoIdentificacaoOperacao">Identificador da operação de transporte</param>
        /// <param name="cancellationToken">Token de cancelamento para a operação.</param>
        /// <param name="options">Parâmetros do evento de encerramento a serem enviados pelo chamador.</param>
        /// <returns>Resultado tipado com o <see cref="PefEncerramentoResponseDto"/> retornado pelo serviço.</returns>
        Task<Result<PefEncerramentoResponseDto>> EncerrarCiotMdfeAsync(
            Util.Configuracoes.Configuracao configuracao,
            string codigoIdentificacaoOperacao,
            CancellationToken cancellationToken,
            PefEncerramentoRequestDto options);

        /// <summary>
        /// Solicita o cancelamento de um CIOT previamente gerado.
        /// </summary>
        /// <param name="codigoIdentificacaoOperacao">Identificador da operação de transporte (CIOT) a ser cancelado.</param>
        /// <param name="cancellationToken">Token de cancelamento para a operação.</param>
        /// <param name="motivoCancelamento">Motivo do cancelamento</param>
        /// <returns>Resultado tipado com o <see cref="PefCancelamentoResponseDto"/> retornado pelo serviço.</returns>
        Task<Result<PefCancelamentoResponseDto>> CancelarCiotMdfeAsync(
            Util.Configuracoes.Configuracao configuracao,
            string codigoIdentificacaoOperacao,
            CancellationToken cancellationToken,
            string motivoCancelamento);
    }
}
