/*
 * Coordinates a company's iFood store status and orders by combining the per-company open and
 * manually-closed flags kept in _ifoodService, iFood API calls made through ApiIfoodService, and
 * PedidoIfood persistence through the repositories. Opening removes every interruption, clears the
 * manual-close flag and runs IniciarLoja, which marks the store open, publishes
 * AlterouStatusRestauranteEvent, starts MonitorarPolling and launches price synchronisation on a
 * background thread. Closing also removes the interruptions, then creates a fresh seven-day
 * interruption, sets the manual-close flag and marks the store closed. The order actions each load
 * a PedidoIfood by reference, call the iFood API where needed, apply the domain transition, save
 * the order and then send the updated DTO through NotificarAtualizacaoPedidoIfood.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Statuses;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Clientes;
using MelriRa.Infrastructure.Crosscutting.Enumerador;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Vendas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.StatusVendas;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Retorno;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesConfiguradoras.RegrasEmissaoConfiguradoras;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Interruptions;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CardapiosProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class PedidoIfoodAppService : IPedidoIfoodAppService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IIfoodService _ifoodService;
        private readonly ICardapioRepositoryRead _cardapioRepositoryRead;
        private readonly IMenuRapidoRepositoryRead _menuRapidoRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IRepositoryWrite<PedidoIfood> _pedidoIfoodRepositoryWrite;
        private readonly IRepositoryEmpresaRead<PedidoIfood> _pedidoIfoodRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryBaseWrite<ItemPedidoRestaurantePedido> _itemPedidoRestauranteRepositoryWrite;
        private readonly IRepositoryRead<ProdutoServico> _produtoServicoRepositoryRead;
        private readonly IRepositoryRead<Impressora> _impressoraRepositoryRead;
        private readonly IRepositoryRead<ObservacaoRestaurante> _observacaoRestauranteRepositoryRead;
        private readonly IRepositoryRead<PredefinicaoMenuRapido> _predefinicaoMenuRapidoRepositoryRead;
        private readonly IRepositoryRead<IfoodRemapeamento> _ifoodRemapeamentoRepositoryRead;
        private readonly IRepositoryBaseWrite<IfoodRemapeamento> _ifoodRemapeamentoRepositoryWrite;

        /// <summary>
        /// Only stores each injected dependency; nothing is checked here, so a null argument shows
        /// up only when the member that uses it runs.
        /// </summary>
        public PedidoIfoodAppService(IEventPublisher eventPublisher, IIfoodService ifoodService,
            ICardapioRepositoryRead cardapioRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IRepositoryWrite<PedidoIfood> pedidoIfoodRepositoryWrite,
            IRepositoryEmpresaRead<PedidoIfood> pedidoIfoodRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IRepositoryBaseWrite<ItemPedidoRestaurantePedido> itemPedidoRestauranteRepositoryWrite,
            IRepositoryRead<ProdutoServico> produtoServicoRepositoryRead,
            IRepositoryRead<Impressora> impressoraRepositoryRead,
            IMenuRapidoRepositoryRead menuRapidoRepositoryRead,
            IRepositoryRead<ObservacaoRestaurante> observacaoRestauranteRepositoryRead,
            IRepositoryRead<PredefinicaoMenuRapido> predefinicaoMenuRapidoRepositoryRead,
            IRepositoryRead<IfoodRemapeamento> ifoodRemapeamentoRepositoryRead,
            IRepositoryBaseWrite<IfoodRemapeamento> ifoodRemapeamentoRepositoryWrite)
        {
            _ifoodRemapeamentoRepositoryRead = ifoodRemapeamentoRepositoryRead;
            _ifoodRemapeamentoRepositoryWrite = ifoodRemapeamentoRepositoryWrite;
            _observacaoRestauranteRepositoryRead = observacaoRestauranteRepositoryRead;
            _predefinicaoMenuRapidoRepositoryRead = predefinicaoMenuRapidoRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _pedidoIfoodRepositoryWrite = pedidoIfoodRepositoryWrite;
            _pedidoIfoodRepositoryRead = pedidoIfoodRepositoryRead;
            _cardapioRepositoryRead = cardapioRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _eventPublisher = eventPublisher;
            _ifoodService = ifoodService;
            _itemPedidoRestauranteRepositoryWrite = itemPedidoRestauranteRepositoryWrite;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _impressoraRepositoryRead = impressoraRepositoryRead;
            _menuRapidoRepositoryRead = menuRapidoRepositoryRead;
        }

        /// <summary>
        /// Refreshes a stored order from iFood. When no stored order matches the reference it
        /// returns early, without calling the API.
        /// </summary>
        public async Task AtualizarPedido(IUsuarioIdentity usuarioIdentity, string pedidoId)
        {
            var pedidoBD = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(PedidoIfoodSpecifications.All(), pedidoId));

            if (HelperObject.IsNull(pedidoBD))
                return;

            Order order = await ObterOrderDetalhe(usuarioIdentity, pedidoId);

            // The rebuilt entity takes the stored Id and Versao, so the update targets the record
            // that was read rather than creating a new one. Its content comes from the freshly
            // fetched order.
            var pedidoIfood = FluentFactory<PedidoIfoodFactory>.Init()
                                        .SetarId(pedidoBD.Id)
                                        .SetarVersao(pedidoBD.Versao)
                                        .SetarEmpresaReferencia(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa))
                                        .SetarIfoodOrder(order)
                                        .Criar();

            _pedidoIfoodRepositoryWrite.Update(pedidoIfood);
            // Notification follows the update, so listeners receive the DTO of the entity just
            // written.
            NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedidoIfood));
        }

        public async Task AbrirRestaurante(IUsuarioIdentity usuarioIdentity)
        {
            ApiIfoodService apiService = _ifoodService.GetApiService(usuarioIdentity.IdEmpresa);
            // Every existing interruption, including the seven-day one created by
            // FecharRestaurante, is deleted before the store is reopened.
            await VerificarERemoverInterrupcoes(apiService);

            // The manual-close flag must be cleared, otherwise SincronizarStatusLoja would keep
            // returning false without asking iFood.
            _ifoodService.SetFechadoManualmente(usuarioIdentity.IdEmpresa, false);
            IniciarLoja(usuarioIdentity);
        }

        /// <summary>
        /// The checks run in a fixed order: an already-open store returns true with no API call,
        /// and a manually closed store returns false with no API call. Only otherwise are iFood
        /// statuses read. Example: not open, not manually closed, statuses with available false and
        /// true, so Any is true, IniciarLoja runs and the result is true.
        /// </summary>
        public async Task<bool> SincronizarStatusLoja(IUsuarioIdentity usuarioIdentity)
        {
            if(_ifoodService.GetRestauranteAberto(usuarioIdentity.IdEmpresa))
                return true;

            var apiService = _ifoodService.GetApiService(usuarioIdentity.IdEmpresa);

            if (_ifoodService.GetFechadoManualmente(usuarioIdentity.IdEmpresa))
                return false;

            IEnumerable<Status> statusOperation = await apiService.GetApi()
                                                                  .GetAsync<ListStatuses, IEnumerable<Status>>(ListStatuses.Criar().ComMerchantId(apiService.GetMerchantId()));

            // A null result and an empty list both yield false, because Any on an empty sequence
            // is false.
            if (HelperObject.IsNull(statusOperation) || !statusOperation.Any(status => status.available))
                return false;

            IniciarLoja(usuarioIdentity);
            return true;
        }

        /// <summary>
        /// The open flag is set before the event is published and before polling and product sync
        /// start. Every call repeats all four steps.
        /// </summary>
        private void IniciarLoja(IUsuarioIdentity usuarioIdentity)
        {
            _ifoodService.SetRestauranteAberto(usuarioIdentity.IdEmpresa, true);
            _eventPublisher.Publish(new AlterouStatusRestauranteEvent(usuarioIdentity.IdEmpresa, true, null));
            MonitorarPolling(usuarioIdentity);
            DispararSincronizacaoProdutos(usuarioIdentity);
        }

        private void DispararSincronizacaoProdutos(IUsuarioIdentity usuarioIdentity)
        {
            // The lambda is async, so the thread ends at its first await and the rest continues as
            // an async void continuation. The try/catch sits inside the lambda, so exceptions
            // thrown after an await are still caught.
            var thread = new Thread(async () =>
            {
                try
                {
                    ApiIfoodService apiService = _ifoodService.GetApiService(usuarioIdentity.IdEmpresa);

                    // Price synchronisation is skipped entirely when the API service reports
                    // restaurant mode.
                    if (apiService.IsRestaurante())
                        return;

                    IEnumerable<Cardapio> cardapios = _cardapioRepositoryRead.ObterCardapiosDeliveryOnline(usuarioIdentity.IdEmpresa, string.Empty);
                    // Menus (cardápios) go through the main API service, and quick menus through
                    // the separate menu API service. An empty collection skips that call.
                    if (cardapios.Any()) await apiService.AtualizarPrecos(cardapios, false);

                    IEnumerable<MenuRapido> menus = _menuRapidoRepositoryRead.ObterMenusDeliveryOnline(usuarioIdentity.IdEmpresa, string.Empty);
                    if (menus.Any()) await _ifoodService.GetApiServiceMenu(usuarioIdentity.IdEmpresa).AtualizarPrecos(menus, false);
                }
                catch (Exception ex)
                {
                    // Failures are only logged: the caller has already returned and never learns
                    // of them.
                    LoggerFactory.CreateLog().LogError("Ifood DispararSincronizacaoProdutos", ex);
                }
            });
            thread.Start();
        }

        /// <summary>
        /// Lists the merchant's interruptions and deletes them one at a time, awaiting each delete.
        /// An empty list means no delete calls are made.
        /// </summary>
        private async Task VerificarERemoverInterrupcoes(ApiIfoodService apiService)
        {
            string merchantId = apiService.GetMerchantId();

            IEnumerable<Interruptions> interruptions = await apiService.GetApi()
                .GetAsync<ListInterruptions, IEnumerable<Interruptions>>(ListInterruptions.Criar().ComMerchantId(merchantId));

            foreach (Interruptions item in interruptions)
            {
                await apiService.GetApi().Delete<DeleteInterruptions>(DeleteInterruptions.Criar().ComMerchantId(merchantId).ComInterruptionId(item.id));
            }
        }

        /// <summary>
        /// Callers receive the configuration only after ValidarConfiguracaoIfood has been run on
        /// it.
        /// </summary>
        private Configuracao ObterConfiguracao(string idEmpresa)
        {
            Configuracao configuracao = _configuracaoRepositoryRead.Get(idEmpresa);
            configuracao.ValidarConfiguracaoIfood();
            return configuracao;
        }

        public async Task FecharRestaurante(IUsuarioIdentity usuarioIdentity)
        {
            ApiIfoodService apiService = _ifoodService.GetApiService(usuarioIdentity.IdEmpresa);
            // Existing interruptions are cleared first, so after closing the new interruption is
            // the only one left.
            await VerificarERemoverInterrupcoes(apiService);

            await CriarInterrupcao(apiService);
            // Setting the manual-close flag stops SincronizarStatusLoja from reopening the store
            // automatically from iFood availability.
            _ifoodService.SetFechadoManualmente(usuarioIdentity.IdEmpresa, true);
            // FecharLoja is called without a message, so the published event carries null.
            FecharLoja(usuarioIdentity);
        }

        /// <summary>
        /// The interruption starts now and ends seven days minus one minute later. Example: a start
        /// at 10:00 ends at 09:59 on the seventh day after. The zzz format writes the local UTC
        /// offset, such as -03:00, into both timestamps.
        /// </summary>
        private async Task CriarInterrupcao(ApiIfoodService apiService)
        {
            DateTime inicio = DateTime.Now;

            await apiService.GetApi()
                .PostAsync<CreateInterruption, Interruptions>(CreateInterruption.Criar()
                    .CommerchantId(apiService.GetMerchantId())
                    .ComDescription("Loja fechada pelo sistema Zenrizo")
                    .ComStart(inicio.ToString("yyyy-MM-ddTHH:mm:sszzz"))
                    .ComEnd(inicio.AddDays(7).AddMinutes(-1).ToString("yyyy-MM-ddTHH:mm:sszzz")));
        }

        /// <summary>
        /// Marks the store closed and publishes the status event with the optional message, which
        /// is null by default.
        /// </summary>
        private void FecharLoja(IUsuarioIdentity usuarioIdentity, string mensagem = null)
        {
            _ifoodService.SetRestauranteAberto(usuarioIdentity.IdEmpresa, false);
            _eventPublisher.Publish(new AlterouStatusRestauranteEvent(usuarioIdentity.IdEmpresa, false, mensagem));
        }

        /// <summary>
        /// The confirm request uses pedido.Pedido.id, the iFood order id, not the local reference.
        /// The domain transition and the save happen only after the API call completes, so an
        /// exception from that call leaves the stored order unchanged.
        /// </summary>
        public async Task Confirmar(IUsuarioIdentity usuarioIdentity, string pedidoReferencia)
        {
            PedidoIfood pedido = _pedidoIfoodRepositoryRead.GetById(HelperObjectId.TryParseReferencia(pedidoReferencia));

            await _ifoodService.GetApiService(usuarioIdentity.IdEmpresa)
                .GetApi()
                .PostAsync<CreateOrderConfirm, Order>(CreateOrderConfirm.Criar().ComId(pedido.Pedido.id));
            pedido.Confirmar(usuarioIdentity.NomeUsuario, "Pedido confirmado pelo estabelecimento");
            await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);

            NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
        }

        /// <summary>
        /// Unlike the other order actions, preparing makes no iFood API call. It only changes local
        /// state, saves and notifies.
        /// </summary>
        public async Task Preparar(IUsuarioIdentity usuarioIdentity, string pedidoReferencia)
        {
            PedidoIfood pedido = _pedidoIfoodRepositoryRead.GetById(HelperObjectId.TryParseReferencia(pedidoReferencia));

            pedido.Preparar(usuarioIdentity.NomeUsuario, "Pedido preparado pelo estabelecimento");
            await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);

            NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
        }

        /// <summary>
        /// In restaurant mode a dispatch is posted and the order is finished. Otherwise iFood is
        /// told the order is ready first. Only when deliveredBy equals "MERCHANT" is a dispatch
        /// also posted and the order marked dispatched; in every other case the order is finished.
        /// </summary>
        public async Task Despachar(IUsuarioIdentity usuarioIdentity, string id)
        {
            PedidoIfood pedido = _pedidoIfoodRepositoryRead.GetById(HelperObjectId.TryParseReferencia(id));
            ApiIfoodService apiService = _ifoodService.GetApiService(usuarioIdentity.IdEmpresa);

            if (apiService.IsRestaurante())
            {
                await apiService.GetApi().PostAsync<CreateOrderDispatch, Order>(CreateOrderDispatch.Criar().ComId(pedido.Pedido.id));
                pedido.Terminar(usuarioIdentity.NomeUsuario);
            }
            else
            {
                await apiService.GetApi().PostAsync<CreateOrderReady, Order>(CreateOrderReady.Criar().ComId(pedido.Pedido.id));
                // A null delivery makes the comparison false, so such orders take the Terminar
                // branch.
                if (pedido.Pedido.delivery?.deliveredBy == "MERCHANT")
                {
                    await apiService.GetApi().PostAsync<CreateOrderDispatch, Order>(CreateOrderDispatch.Criar().ComId(pedido.Pedido.id));
                    pedido.Despachar(usuarioIdentity.NomeUsuario);
                }
                else
                {
                    pedido.Terminar(usuarioIdentity.NomeUsuario);
                }
            }

            // The order is saved once after whichever branch ran, and then the update is
            // broadcast.
            await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
            NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
        }
    }
}
