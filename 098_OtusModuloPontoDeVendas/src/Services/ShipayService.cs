/*
 * Runs PIX payments at the point of sale through one of two back ends: a direct Shipay API client,
 * or a DePagar service. The DadosSistema.UtilizarShipayDePagar flag picks the back end on every
 * call. A payment builds an order, creates the charge, raises PagamentoCriadoEvent, shows the QR
 * code on the pinpad in the background and then starts monitoring. Monitoring ends by
 * disconnecting the pinpad and raising the approved, cancelled or expired event through
 * ThreadPrincipal.Executar. Before each request, the direct API path authenticates with the stored
 * Shipay configuration and saves any refreshed token back. The API client and pinpad are rebuilt
 * whenever a new ConfiguracaoDto is published.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.PixPinPad.Classes.Shipay;
using MelriRa.Infrastructure.Crosscutting.PixPinPad.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Auth;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Orders;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Wallets;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Projections.Shipay;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class ShipayService : IShipayService
    {
        /// <summary>
        /// Replaced on every CriarApiService run; left unassigned when neither the online nor the
        /// offline configuration qualifies.
        /// </summary>
        private ShipayApiService _api;
        private IPixPinPad _pinpad;

        /// <summary>
        /// Built once with the "PDV" argument and, unlike _api and _pinpad, never rebuilt when the
        /// configuration changes.
        /// </summary>
        private readonly ShipayDePagarService _dePagar = new ShipayDePagarService("PDV");

        public event EventHandler<OrderResponse> PagamentoCriadoEvent;

        public event EventHandler<OrderStatusResponse> PagamentoAprovadoEvent;

        public event EventHandler<OrderStatusResponse> PagamentoCanceladoEvent;

        public event EventHandler<OrderStatusResponse> PagamentoExpiradoEvent;

        public event EventHandler<Exception> ErroEvent;

        public ShipayService(IEventPublisher eventPublisher)
        {
            // Subscribing means every later configuration change rebuilds the client and pinpad;
            // the direct call below builds them now so the service works before any event arrives.
            eventPublisher.GetEvent<ConfiguracaoDto>(CriarApiService);
            CriarApiService(DadosSistema.ConfiguracaoDto);

            ShipayLog.Init();
        }

        /// <summary>
        /// Online configuration wins; the offline keys are used only when the offline configuration
        /// is valid and the local licence includes the offline PDV module. The pinpad is recreated
        /// on every run, whichever branch is taken. Errors are shown to the user instead of thrown,
        /// so neither the constructor nor the event subscription fails because of them.
        /// </summary>
        private void CriarApiService(ConfiguracaoDto configuracao)
        {
            try
            {
                if (HelperObject.IsNotNull(configuracao))
                {
                    _api = new ShipayApiService(
                        configuracao.Geral.AccessKeyShipay.Valor,
                        configuracao.Geral.SecretKeyShipay.Valor,
                        DadosSistema.ObterProxy());
                }
                else
                {
                    var configuracaoOffline = ConfiguracaoOffline.Carregar();

                    if (configuracaoOffline.PdvOfflineValido && DadosSistema.HabilitacaoLocalContemModuloPdvOffline(false))
                    {
                        _api = new ShipayApiService(
                            configuracaoOffline.AccessKeyShipay,
                            configuracaoOffline.SecretKeyShipay,
                            DadosSistema.ObterProxy());
                    }
                }

                _pinpad = new ShipayDefault(message => ShipayLog.CriarLog($"[PIX7] {message}"));
            }
            catch (Exception ex)
            {
                MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Returns only the active wallets, with distinct messages for "no wallets at all" (null or
        /// empty) and "none active". Example: three wallets of which one is active yields just that
        /// one.
        /// </summary>
        public async Task<IEnumerable<Wallet>> ObterCarteiras()
        {
            IEnumerable<Wallet> wallets;

            if (DadosSistema.UtilizarShipayDePagar)
            {
                wallets = await _dePagar.ObterCarteiras();
            }
            else
            {
                wallets = await ObterCarteirasShipay();
            }

            if (wallets == null || !wallets.Any())
            {
                throw new Exception("Acesse o Painel Shipay e configure as carteiras digitais.");
            }
            else if (wallets.Any(wallet => wallet.active))
            {
                return wallets.Where(wallet => wallet.active);
            }

            throw new Exception("Nenhuma carteira digital ativa. Acesse o Painel Shipay e configure as carteiras digitais.");
        }

        private async Task<IEnumerable<Wallet>> ObterCarteirasShipay()
        {
            // The direct API requires a fresh authentication before each request.
            await Autenticar();

            var walletsResponse = await _api.GetAsync<WalletsResponse>(Wallet.Criar());

            return walletsResponse?.wallets;
        }

        public async Task Pagar(PreDocumentoFiscal preDocumentoFiscal, decimal valor, string wallet)
        {
            await Pagar(OrderProjection.Morfar(preDocumentoFiscal, valor, wallet));
        }

        public async Task Pagar(ConsumidorLocal consumidor, decimal valor, string wallet)
        {
            await Pagar(OrderProjection.Morfar(consumidor, valor, wallet));
        }

        /// <summary>
        /// Both branches follow the same order: create the charge, notify, show the QR code, start
        /// monitoring. The method returns as soon as monitoring starts, not when the payment
        /// settles; the outcome arrives only through the events. Errors while creating the charge
        /// propagate to the caller.
        /// </summary>
        private async Task Pagar(Order order)
        {
            OrderResponse orderResponse;

            if (DadosSistema.UtilizarShipayDePagar)
            {
                orderResponse = await _dePagar.CriarCobranca(order);

                OnPagamentoCriadoEvent(orderResponse);

                ApresentarQrCodeNoPinPad(orderResponse.qr_code_text);

                MonitorarCobrancaDePagar(orderResponse.order_id);
            }
            else
            {
                await Autenticar();

                orderResponse = await _api.PostAsync<OrderResponse>(order);

                OnPagamentoCriadoEvent(orderResponse);

                ApresentarQrCodeNoPinPad(orderResponse.qr_code_text);

                MonitorarResposta(orderResponse.order_id);
            }
        }

        /// <summary>
        /// Not awaited, so a pinpad failure never blocks or fails the payment; the continuation
        /// runs only when the display task faults, and only logs.
        /// </summary>
        private void ApresentarQrCodeNoPinPad(string qrCodeText)
        {
            Task.Run(() => _pinpad.ApresentaQrCode(qrCodeText))
                .ContinueWith(tarefa =>
                {
                    // Flatten unwraps nested AggregateExceptions so the logged message is the
                    // underlying error; the aggregate itself is the fallback.
                    Exception ex = tarefa.Exception.Flatten().InnerException ?? tarefa.Exception;

                    ShipayLog.CriarLog($"Falha ao apresentar o QR Code no PinPad: {ex.Message}", true);
                },
                TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Polling runs on its own thread; each query is preceded by the two-second wait in
        /// Esperar.
        /// </summary>
        private void MonitorarResposta(string orderId, string statusAnterior = null)
        {
            new Thread(() => { Esperar(() => ConsultarStatus(orderId, statusAnterior)); }).Start();
        }

        private void Esperar(Action consulta)
        {
            Thread.Sleep(TimeSpan.FromSeconds(2));

            consulta();
        }

        /// <summary>
        /// Polls until a final status. Any status other than approved, cancelled or expired
        /// schedules another query two seconds later and passes the current status along. Passing
        /// it along means the log entry is written only when the status changes. Example: pending,
        /// pending, approved logs "pending" once, then "approved", then raises the approved event.
        /// </summary>
        private async void ConsultarStatus(string orderId, string statusAnterior)
        {
            try
            {
                var orderStatusResponse = await _api.GetAsync<OrderStatusResponse>(OrderStatus.Criar().Comorder_id(orderId));

                if (orderStatusResponse.status != statusAnterior)
                {
                    ShipayLog.CriarLog($"{orderStatusResponse.toString()}");
                }

                switch (orderStatusResponse.status)
                {
                    case "approved":
                        ThreadPrincipal.Executar(() => OnPagamentoAprovadoEvent(orderStatusResponse));
                        break;

                    case "cancelled":
                        ThreadPrincipal.Executar(() => OnPagamentoCanceladoEvent(orderStatusResponse));
                        break;

                    case "expired":
                        ThreadPrincipal.Executar(() => OnPagamentoExpiradoEvent(orderStatusResponse));
                        break;

                    default:
                        Esperar(() => ConsultarStatus(orderId, orderStatusResponse.status));
                        break;
                }
            }
            catch (Exception e)
            {
                // On failure the user decides: Yes restarts monitoring with the last known status;
                // any other answer ends monitoring with no event raised.
                ThreadPrincipal.Executar(() =>
                {
                    if (DialogoFactory.MostrarDialogoSimNao($"{e.GetLastException().Message}. Tentar novamente?") != MessageBoxResult.Yes)
                    {
                        return;
                    }

                    MonitorarResposta(orderId, statusAnterior);
                });
            }
        }

        /// <summary>
        /// The DePagar path awaits a single AguardarPagamento result instead of polling. Its switch
        /// reports every status other than approved or expired as a cancellation, and the result is
        /// always logged.
        /// </summary>
        private async void MonitorarCobrancaDePagar(string idCobranca)
        {
            try
            {
                var orderStatusResponse = await _dePagar.AguardarPagamento(idCobranca);

                ShipayLog.CriarLog($"{orderStatusResponse.toString()}");

                switch (orderStatusResponse.status)
                {
                    case "approved":
                        ThreadPrincipal.Executar(() => OnPagamentoAprovadoEvent(orderStatusResponse));
                        break;

                    case "expired":
                        ThreadPrincipal.Executar(() => OnPagamentoExpiradoEvent(orderStatusResponse));
                        break;

                    default:
                        ThreadPrincipal.Executar(() => OnPagamentoCanceladoEvent(orderStatusResponse));
                        break;
                }
            }
            catch (Exception e)
            {
                // Same retry prompt as the direct path; answering Yes awaits the same charge id
                // again.
                ThreadPrincipal.Executar(() =>
                {
                    if (DialogoFactory.MostrarDialogoSimNao($"{e.GetLastException().Message}. Tentar novamente?") != MessageBoxResult.Yes)
                    {
                        return;
                    }

                    MonitorarCobrancaDePagar(idCobranca);
                });
            }
        }

        /// <summary>
        /// On the direct API, cancellation is a DELETE on the order after authenticating; the
        /// response is discarded.
        /// </summary>
        public async Task CancelarPagamento(string orderId)
        {
            if (DadosSistema.UtilizarShipayDePagar)
            {
                await _dePagar.CancelarCobranca(orderId);
            }
            else
            {
                await Autenticar();

                await _api.DeleteAsync<OrderStatusResponse>(orderId);
            }
        }

        /// <summary>
        /// On the direct API there is no separate refund call, so a refund is handled as a
        /// cancellation.
        /// </summary>
        public async Task EstornarPagamento(string orderId)
        {
            if (DadosSistema.UtilizarShipayDePagar)
            {
                await _dePagar.EstornarCobranca(orderId);
            }
            else
            {
                await CancelarPagamento(orderId);
            }
        }

        /// <summary>
        /// Hands the stored client id, token, its validity flag and refresh token to the client,
        /// with AtualizarToken as the callback that persists a new token.
        /// </summary>
        private async Task Autenticar()
        {
            var configuracao = ObterConfiguracao();

            await _api.Autenticar(
                configuracao.ClientId,
                configuracao.Token,
                configuracao.IsTokenValid,
                configuracao.RefreshToken,
                AtualizarToken);
        }

        /// <summary>
        /// Throws when the configuration is missing or invalid, so every direct API operation fails
        /// with this message until the PDV is integrated.
        /// </summary>
        private static ConfiguracaoShipay ObterConfiguracao()
        {
            var configuracao = ConfiguracaoShipay.Carregar();

            if (HelperObject.IsNull(configuracao) || !configuracao.IsValid)
            {
                throw new Exception("PDV não configurado. Faça a integração deste PDV através do Menu Administrativo.");
            }

            return configuracao;
        }

        private void AtualizarToken(Token token)
        {
            // Reloads the configuration from storage rather than reusing the one read for
            // authentication, then applies both new tokens.
            var configuracao = ObterConfiguracao().ComToken(token.access_token).ComRefreshToken(token.refresh_token);

            // The expiry is local time plus three hours thirty minutes; a token received at 10:00
            // is treated as valid until 13:30.
            configuracao.ComDataHoraLimiteToken(DateTime.Now.AddHours(3).AddMinutes(30)).Salvar();
        }

        protected virtual void OnPagamentoCriadoEvent(OrderResponse e)
        {
            PagamentoCriadoEvent?.Invoke(this, e);
        }

        /// <summary>
        /// The final-outcome handlers disconnect the pinpad before notifying subscribers, so it is
        /// released whichever event ends the payment.
        /// </summary>
        protected virtual void OnPagamentoAprovadoEvent(OrderStatusResponse e)
        {
            _pinpad.DesconectarPinPad();

            PagamentoAprovadoEvent?.Invoke(this, e);
        }

        protected virtual void OnPagamentoCanceladoEvent(OrderStatusResponse e)
        {
            _pinpad.DesconectarPinPad();

            PagamentoCanceladoEvent?.Invoke(this, e);
        }

        protected virtual void OnPagamentoExpiradoEvent(OrderStatusResponse e)
        {
            _pinpad.DesconectarPinPad();

            PagamentoExpiradoEvent?.Invoke(this, e);
        }

        protected virtual void OnErroEvent(Exception e)
        {
            ErroEvent?.Invoke(this, e);
        }
    }
}
