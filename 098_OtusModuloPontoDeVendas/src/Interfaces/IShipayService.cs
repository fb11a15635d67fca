using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.Generics;
using Otus.Modulo.PontoDeVendas.Aggregates;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Orders;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Wallets;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    /// <summary>
    /// QR code payments through Shipay. Pagar only starts a payment, and the result arrives through
    /// the events: created, approved, cancelled, expired, or ErroEvent on failure. Callers should
    /// therefore subscribe before calling Pagar. Both Pagar overloads take a wallet, chosen from
    /// those returned by ObterCarteiras. A payment can be started for a pre-document or for a
    /// consumer alone.
    /// </summary>
    public interface IShipayService
    {
        #region Events

        /// <summary>
        /// Evento responsável por informar que ocorreu a criação do pagamento.
        /// </summary>
        event EventHandler<OrderResponse> PagamentoCriadoEvent;

        /// <summary>
        /// Evento responsável por informar que ocorreu a aprovação do pagamento.
        /// </summary>
        event EventHandler<OrderStatusResponse> PagamentoAprovadoEvent;

        /// <summary>
        /// Evento responsável por informar que ocorreu o cancelamento do pagamento.
        /// </summary>
        event EventHandler<OrderStatusResponse> PagamentoCanceladoEvent;

        /// <summary>
        /// Evento responsável por informar que ocorreu a expiração do pagamento.
        /// </summary>
        event EventHandler<OrderStatusResponse> PagamentoExpiradoEvent;

        /// <summary>
        /// Evento responsável por informar que ocorreu um erro.
        /// </summary>
        event EventHandler<Exception> ErroEvent;

        #endregion

        /// <summary>
        /// Método responsável por obter as carteiras.
        /// </summary>
        Task<IEnumerable<Wallet>> ObterCarteiras();

        /// <summary>
        /// Método responsável por realizar o pagamento através de QrCode.
        /// </summary>
        /// <param name="preDocumentoFiscal">Pré-Documento Fiscal.</param>
        /// <param name="valor">Valor.</param>
        Task Pagar(PreDocumentoFiscal preDocumentoFiscal, decimal valor, string wallet);

        /// <summary>
        /// Método responsável por realizar o pagamento através de QrCode.
        /// </summary>
        /// <param name="consumidor">Consumidor.</param>
        /// <param name="valor">Valor.</param>
        Task Pagar(ConsumidorLocal consumidor, decimal valor, string wallet);

        /// <summary>
        /// Método responsável por cancelar o pagamento.
        /// Deve ser chamado após o checkout.
        /// </summary>
        /// <param name="orderId">Identificador do pedido.</param>
        Task CancelarPagamento(string orderId);

        /// <summary>
        /// Método responsável por estornar o pagamento.
        /// Deve ser chamado após o checkout.
        /// </summary>
        /// <param name="orderId">Identificador do pedido.</param>
        Task EstornarPagamento(string orderId);
    }
}
