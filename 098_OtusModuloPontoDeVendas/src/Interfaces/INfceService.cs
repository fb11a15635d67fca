using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.ViewModels;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    /// <summary>
    /// NFC-e emitter. Beyond the common emitter contract it handles documents left waiting on the
    /// tax authority, rejected retransmissions, offline issue, cancellation printing and email
    /// delivery.
    /// </summary>
    public interface INfceService : IEmissorService
    {
        /// <summary>
        ///     Método responsavel por transmitir a NFC-e em Situação Aguardando sefaz.
        /// </summary>
        void TransmitirNfceEmSituacaoAguardando(MovimentacaoDto documentoFiscal);

        /// <summary>
        ///     Método responsavel por finalziar o Emissor.
        /// </summary>
        void FinalizarNfce(PreDocumentoFiscal documentoFiscal, IPagamentoRecebimento recebimento, IEnumerable<ItemPagamento> itensPagamentos);

        /// <summary>
        ///     Método responsável por cancelar a venda
        /// </summary>
        /// <param name="movimentacao">Movimentação.</param>
        void CancelarVenda(MovimentacaoDto movimentacao);

        /// <summary>
        ///     Método responsável por gerar o pdf para efetuar reimpressão
        /// </summary>
        void ReimprimirDanfe(MovimentacaoDto movimentacao);

        /// <summary>
        ///     Método responsável por enviar o e-mail do consumidor a NFC-e para ser enviada posteriormente.
        /// </summary>
        Task EnviarEmailNotaFiscalConsumidorEletronica(MovimentacaoDto movimentacao);

        /// <summary>
        ///     Metodo responsável por obter o tipo de emissao.
        /// </summary>
        TipoEmissao ObterTipoEmissao();

        /// <summary>
        ///     Método responsável por verificar se existe a movimentação aguardando com abastecimento
        /// </summary>
        /// <param name="idAbastecimento">Id do abastecimento</param>
        bool VerificarExistenciaMovimentacaoAguardandoComAbastecimento(string idAbastecimento);

        /// <summary>
        ///     Método responsável por imprimir o cancelamento da NFC-e.
        /// </summary>
        /// <param name="nfeProc">Nota fiscal NFC-e</param>
        /// <param name="protocoloCancelamento">Protocolo de Cancelamento</param>
        /// <param name="dataAutorizacao">Data autorização da NFC-e</param>
        void ImprimirCancelamentoNfce(NFeProc nfeProc, string protocoloCancelamento, System.DateTime dataAutorizacao);

        /// <summary>
        /// Método responsável por imprimir o cancelamento da NFE.
        /// </summary>
        void ImprimirCancelamentoNfe(NFeProc nfeProc, MovimentacaoDto dto);

        /// <summary>
        /// Método responsável por retornar o documento fiscal para NFCe Offline
        /// </summary>
        Movimentacao RetornarMovimentacaoNfceOffline(PreDocumentoFiscal preDocumentoFiscal,
                                                     IPagamentoRecebimento recebimento, IEnumerable<ItemPagamento> pagamentos);

        /// <summary>
        /// Método responsável por informar o cancelamento do fluxo da finalização do evento
        /// </summary>
        System.IObservable<bool> WhenCancelarFinalizacaoEvent { get; }

        /// <summary>
        /// Método responsável por constar os nfce para realizar nova transmissão
        /// </summary>
        /// <param name="movimentacoes">Lista das movimentações nfces</param>
        void TransmitirDocumentosRejeitados(IEnumerable<ItemResumoNfce> movimentacoes);
    }
}
