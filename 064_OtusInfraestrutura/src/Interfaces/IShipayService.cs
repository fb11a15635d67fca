/*
 * Payment contract. It lists wallets, starts a payment for a person, amount and chosen wallet, and
 * cancels or refunds orders by id. Creation raises an event with an OrderResponse. Approval,
 * cancellation and expiry raise events with an OrderStatusResponse, and failures arrive on
 * ErroEvent as an Exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Orders;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Wallets;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IShipayService
    {
        event EventHandler<OrderResponse> PagamentoCriadoEvent;
        event EventHandler<OrderStatusResponse> PagamentoAprovadoEvent;
        event EventHandler<OrderStatusResponse> PagamentoCanceladoEvent;
        event EventHandler<OrderStatusResponse> PagamentoExpiradoEvent;
        event EventHandler<Exception> ErroEvent;

        Task<IEnumerable<Wallet>> ObterCarteiras();
        Task Pagar(PessoaDto pessoa, decimal valor, string wallet);
        Task CancelarPagamento(string orderId);
        Task EstornarPagamento(string orderId);
        /// <summary>
        /// Both EstornarPagamentos overloads return void rather than Task, so callers cannot await
        /// them or observe their completion directly.
        /// </summary>
        void EstornarPagamentos(IEnumerable<string> idsPagamento);
        void EstornarPagamentos(MovimentacaoBaseDto movimentacao);
    }
}
