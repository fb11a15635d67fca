/*
 * Runs digital-wallet payments through Shipay, either directly via the Shipay API client or
 * through a ShipayDePagarService when DadosSistema.UtilizarShipayDePagar is set, and each public
 * operation checks that flag on every call. Pagar creates the charge, raises PagamentoCriadoEvent,
 * sends the QR code to the PIX pin pad in the background and then starts monitoring the order.
 * Monitoring ends by raising the approved, cancelled or expired event through
 * ThreadPrincipal.Executar, and each of these first disconnects the pin pad. The API client and
 * pin pad are rebuilt whenever a new configuration is published. Refunds can be requested by id or
 * collected from a movement's payments.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.PixPinPad.Classes.Shipay;
using MelriRa.Infrastructure.Crosscutting.PixPinPad.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Orders;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Wallets;
using MelriRa.Infrastructure.Crosscutting.Vendas;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using OrderProjection = MelriRa.Application.Core.Projections.MovimentacoesProjection.Shipay.OrderProjection;
using Task = System.Threading.Tasks.Task;

namespace Otus.Infraestrutura.Services
{
    public class ShipayService : IShipayService
    {
        /// <summary>
        /// Replaced by CriarApiService on every published configuration; it keeps its earlier value
        /// when neither online nor offline credentials are usable.
        /// </summary>
        private MelriRa.Infrastructure.Crosscutting.Service.Shipay.ShipayApiService _api;
        /// <summary>
        /// Recreated on every configuration change, even when _api is not.
        /// </summary>
        private IPixPinPad _pinpad;

        public event EventHandler<OrderResponse> PagamentoCriadoEvent;
        public event EventHandler<OrderStatusResponse> PagamentoAprovadoEvent;
        public event EventHandler<OrderStatusResponse> PagamentoCanceladoEvent;
        public event EventHandler<OrderStatusResponse> PagamentoExpiradoEvent;
        public event EventHandler<Exception> ErroEvent;
        /// <summary>
        /// Used instead of _api whenever DadosSistema.UtilizarShipayDePagar is true; it is created
        /// once and never rebuilt.
        /// </summary>
        private readonly ShipayDePagarService _dePagar = new ShipayDePagarService("RETAGUARDA");

        public ShipayService(IEventPublisher eventPublisher)
        {
            // Registers CriarApiService so the client is rebuilt with new credentials each time a
            // configuration is published; the next line builds it once from the configuration
            // already loaded.
            eventPublisher.GetEvent<MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto>(CriarApiService);
            CriarApiService(DadosSistema.ConfiguracaoDto);
            ShipayLog.Init();
        }

        private void CriarApiService(MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto configuracao)
        {
            try
            {
                // Online configuration wins; the offline file is read only when no configuration
                // DTO is available, and it is used only if it is valid and the local licence
                // includes the offline PDV module.
                if (configuracao.IsNotNull())
                {
                    _api = new ShipayApiService(configuracao.Geral.AccessKeyShipay.Valor, configuracao.Geral.SecretKeyShipay.Valor, DadosSistema.ObterProxy());
                }
                else
                {
                    var configuracaoOffline = MelriRa.Infrastructure.Crosscutting.Config.ConfiguracaoOffline.Carregar();

                    if (configuracaoOffline.PdvOfflineValido && DadosSistema.HabilitacaoLocalContemModuloPdvOffline(true))
                    {
                        _api = new ShipayApiService(configuracaoOffline.AccessKeyShipay, configuracaoOffline.SecretKeyShipay, DadosSistema.ObterProxy());
                    }
                }
                
                _pinpad = new ShipayDefault(message =>
                {
                    ShipayLog.CriarLog($"[PIX7] {message}", false);
                });
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and swallowed, so construction never fails here but
                // _api may remain unset.
                MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(ex);
            }
        }

        public async Task<IEnumerable<Wallet>> ObterCarteiras()
        {
            // Throws rather than returning empty: first when the provider returns null or no
            // wallets, then when none is active. For example, wallets [A inactive, B active] yield
            // only B.
            IEnumerable<Wallet> carteiras = DadosSistema.UtilizarShipayDePagar
                ? await _dePagar.ObterCarteiras()
                : await ObterCarteirasShipay();

            if (carteiras == null || !carteiras.Any())
            {
                throw new Exception("Acesse o Painel Shipay e configure as carteiras digitais.");
            }

            if (carteiras.Any(wallet => wallet.active))
            {
                return carteiras.Where(wallet => wallet.active);
            }

            throw new Exception("Nenhuma carteira digital ativa. Acesse o Painel Shipay e configure as carteiras digitais.");
        }

        private async Task<IEnumerable<Wallet>> ObterCarteirasShipay()
        {
            await Autenticar();
            // A null response becomes a null list, which ObterCarteiras turns into the "configure
            // wallets" exception.
            return (await _api.GetAsync<WalletsResponse>(Wallet.Criar()))?.wallets;
        }

        public async Task Pagar(PessoaDto pessoa, decimal valor, string wallet)
        {
            // The same projected order feeds both providers; the DePagar path skips Autenticar
            // because it does not use _api.
            var order = OrderProjection.Morfar(pessoa, valor, wallet);

            if (DadosSistema.UtilizarShipayDePagar)
            {
                var orderResponse = await _dePagar.CriarCobranca(order);
                OnPagamentoCriadoEvent(orderResponse);
                ApresentarQrCodeNoPinPad(orderResponse.qr_code_text);
                MonitorarCobrancaDePagar(orderResponse.order_id);
                return;
            }

            await Autenticar();
            var resposta = await _api.PostAsync<OrderResponse>(order);

            // The creation event is raised before the QR code is shown and before monitoring
            // starts, so subscribers learn the order id before any status event for it.
            OnPagamentoCriadoEvent(resposta);
            ApresentarQrCodeNoPinPad(resposta.qr_code_text);

            MonitorarResposta(resposta.order_id);
        }

        private void ApresentarQrCodeNoPinPad(string qrCodeText)
        {
            // Runs on the thread pool and is not awaited, so a slow or failing pin pad never
            // delays Pagar; a failure is only logged.
            Task.Run(() =>
            {
                _pinpad.ApresentaQrCode(qrCodeText);
            }).ContinueWith(t =>
            {
                // Flatten unwraps nested AggregateExceptions so the log shows the first real error
                // instead of the wrapper.
                var exception = t.Exception.Flatten().InnerException ?? t.Exception;
                ShipayLog.CriarLog($"Falha ao apresentar o QR Code no PinPad: {exception.Message}", true);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        private void MonitorarResposta(string orderId)
        {
            // A dedicated thread is used because Esperar blocks with Thread.Sleep before the first
            // query.
            new Thread(() => Esperar(ConsultarStatus, orderId)).Start();
        }

        private void Esperar(Action<string> action, string orderId)
        {
            Thread.Sleep(TimeSpan.FromSeconds(2));
            action(orderId);
        }

        /// <summary>
        /// Polls the order: statuses "approved", "cancelled" and "expired" end monitoring with
        /// their event, and any other status sleeps two seconds and queries again. For example,
        /// "pending", "pending", "approved" gives three queries and about six seconds of waiting
        /// before the approved event.
        /// </summary>
        private async void ConsultarStatus(string orderId)
        {
            try
            {
                var orderStatusResponse = await _api.GetAsync<OrderStatusResponse>(OrderStatus.Criar().Comorder_id(orderId));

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
                        Esperar(ConsultarStatus, orderId);
                        break;
                }
            }
            catch (Exception e)
            {
                // On a failed query the user decides whether to resume; Yes restarts monitoring
                // through MonitorarResposta with a fresh thread and a new two-second wait, and No
                // stops monitoring silently.
                ThreadPrincipal.Executar(() =>
                {
                    if (DialogoFactory.MostrarDialogoSimNao($"{e.GetLastException().Message}. Tentar novamente?", horizontalAlignment: HorizontalAlignment.Center) != MessageBoxResult.Yes)
                    {
                        return;
                    }

                    MonitorarResposta(orderId);
                });
            }
        }

        /// <summary>
        /// Waits for one final result from the DePagar service instead of polling; anything other
        /// than "approved" or "expired", including unknown statuses, is reported as a cancellation.
        /// </summary>
        private async void MonitorarCobrancaDePagar(string idCobranca)
        {
            try
            {
                var orderStatusResponse = await _dePagar.AguardarPagamento(idCobranca);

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
                ThreadPrincipal.Executar(() =>
                {
                    if (DialogoFactory.MostrarDialogoSimNao($"{e.GetLastException().Message}. Tentar novamente?", horizontalAlignment: HorizontalAlignment.Center) != MessageBoxResult.Yes)
                    {
                        return;
                    }

                    // Retrying calls this method again from the dialog callback, so each Yes
                    // starts a new wait for the same charge.
                    MonitorarCobrancaDePagar(idCobranca);
                });
            }
        }

        public async Task CancelarPagamento(string orderId)
        {
            if (DadosSistema.UtilizarShipayDePagar)
            {
                await _dePagar.CancelarCobranca(orderId);
                return;
            }

            await Autenticar();
            // Cancellation on the direct API is a delete of the order by id.
            await _api.DeleteAsync<OrderStatusResponse>(orderId);
        }

        public async Task EstornarPagamento(string orderId)
        {
            if (DadosSistema.UtilizarShipayDePagar)
            {
                await _dePagar.EstornarCobranca(orderId);
                return;
            }

            // Outside DePagar a refund is the same call as a cancellation.
            await CancelarPagamento(orderId);
        }

        public void EstornarPagamentos(MovimentacaoBaseDto movimentacao)
        {
            if (movimentacao.IsNull())
            {
                return;
            }

            // Collects Shipay payment ids from payments whose kind is a digital-wallet payment;
            // entries without a transaction give null ids, which the overload below filters out.
            var idsPagamentos = movimentacao.PagamentosRecebimentos
                .ToListEmptyWhenNull()
                .Select(parcela => parcela.EspeciePagamento)
                .OfType<EspeciePagamentoCarteiraDigitalDto>()
                .Select(especie => especie.TransacaoCarteiraDigital?.IdPagamentoShipay);
            // Transaction NSUs are added only for a full MovimentacaoDto and only when the
            // transaction marks its NSU as valid for Shipay cancellation.
            var idsTransacoes = !(movimentacao is MovimentacaoDto)
                ? Enumerable.Empty<string>()
                : ((MovimentacaoDto)movimentacao).ItensPagamentos
                    .ToListEmptyWhenNull()
                    .SelectMany(item => item.InformacoesTransacaoCarteriaDigital.ToListEmptyWhenNull())
                    .Where(transacao => transacao.IsNsuValidoCancelamentoShipay)
                    .Select(transacao => transacao.Nsu);

            EstornarPagamentos(idsPagamentos.Concat(idsTransacoes));
        }

        public void EstornarPagamentos(IEnumerable<string> idsPagamento)
        {
            // Drops null or empty ids and duplicates. For example, ["a", "", "a", null] becomes
            // ["a"]; with DePagar enabled, "a" is also dropped because it is not a GUID.
            var ids = idsPagamento.ToListEmptyWhenNull().Where(id => !string.IsNullOrEmpty(id)).Distinct();

            if (DadosSistema.UtilizarShipayDePagar)
            {
                ids = ids.Where(IdCobrancaDePagarValido);
            }

            // Each refund is started without being awaited, so refunds run concurrently and each
            // id produces its own success or error dialog through ThreadPrincipal.Executar when
            // its task ends.
            foreach (var idPagamento in ids.ToList())
            {
                EstornarPagamento(idPagamento).ContinueWith(task => ThreadPrincipal.Executar(() => DialogoFactory.MostrarDialogoConfirma(task.IsFaulted
                    ? $"Ocorreu um erro ao solicitar o estorno do pagamento Shipay {idPagamento}: {MelriRa.Infrastructure.Crosscutting.Helper.HelperException.GetLastException(task.Exception).Message}"
                    : "Pagamento Shipay estornado com sucesso.", horizontalAlignment: HorizontalAlignment.Center)));
            }
        }

        private static bool IdCobrancaDePagarValido(string id)
        {
            // Any string Guid.TryParse accepts counts as a DePagar charge id; the parsed value
            // itself is discarded.
            return Guid.TryParse(id, out var guid);
        }

        private async Task Autenticar()
        {
            try
            {
                var configuracao = ObterConfiguracao();
                // Passes the stored token, its validity and the refresh token to the client, along
                // with AtualizarToken so that any token the client obtains is saved. The
                // configuration is reloaded on every call, so an unintegrated PDV fails before any
                // request is sent.
                await _api.Autenticar(configuracao.ClientId, configuracao.Token, configuracao.IsTokenValid, configuracao.RefreshToken, AtualizarToken);
            }
            catch (Exception ex)
            {
                // The error is written to the console and rethrown unchanged, so callers still see
                // the original exception.
                Console.WriteLine(ex);
                throw;
            }
        }

        private static MelriRa.Infrastructure.Crosscutting.Config.ConfiguracaoShipay ObterConfiguracao()
        {
            var configuracao = MelriRa.Infrastructure.Crosscutting.Config.ConfiguracaoShipay.Carregar();

            if (configuracao.IsNull() || !configuracao.IsValid)
            {
                throw new Exception("PDV não configurado. Faça a integração deste PDV através do Menu Administrativo.");
            }

            return configuracao;
        }

        private void AtualizarToken(MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Auth.Token token)
        {
            var configuracao = ObterConfiguracao();

            // The saved expiry limit is the local time plus 3 hours 30 minutes; the token's own
            // expiry data is not read.
            var dataHoraApiComTolerancia = DateTime.Now.AddHours(3).AddMinutes(30);

            // Saves the access token, refresh token and limit together, so the next Autenticar
            // reads all three.
            configuracao.ComToken(token.access_token).ComRefreshToken(token.refresh_token).ComDataHoraLimiteToken(dataHoraApiComTolerancia).Salvar();
        }

        protected virtual void OnPagamentoCriadoEvent(OrderResponse e)
        {
            PagamentoCriadoEvent?.Invoke(this, e);
        }

        protected virtual void OnPagamentoAprovadoEvent(OrderStatusResponse e)
        {
            // The pin pad is released before subscribers run, so a handler that starts another
            // payment finds it free.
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
