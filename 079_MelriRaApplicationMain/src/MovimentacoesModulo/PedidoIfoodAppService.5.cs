/*
 * Turns iFood order events for the caller's company into stored PedidoIfood records: it brings in
 * new orders, refreshes ones already stored, assigns and releases couriers, and marks orders
 * cancelled or delivered. Order details are always read from the iFood API through
 * ObterOrderDetalhe, which picks the endpoint by account type. IfoodEntregadorPendente is the
 * state shared between steps: a courier event that arrives before its order is stored is parked
 * there, and SalvarPedido collects it when the order is created. IntegrarPedido stores an order
 * before it validates it, so an order whose items fail to match the catalogue is still kept, with
 * the errors recorded on it.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Events;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class PedidoIfoodAppService : IPedidoIfoodAppService
    {
        /// <summary>
        /// Metadata with deliveryType "COMPLEMENT" or with no workerName changes nothing. If the
        /// order is not stored yet, the courier is parked by company and orderId so that
        /// SalvarPedido can apply it later, and no notification is sent for it.
        /// </summary>
        private async Task AtribuirEntregador(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            var metadata = @event.metadata as JObject;
            if(metadata.IsNull() || "COMPLEMENT".Equals(metadata.Value<string>("deliveryType")))
            {
                return;
            }

            var workerName = metadata.Value<string>("workerName");
            if(workerName.IsNullOrEmpty())
            {
                return;
            }

            // The order is looked up only within the caller's company, using the iFood order id as
            // the reference.
            var pedido = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(PedidoIfoodSpecifications.PorEmpresa(usuarioIdentity.IdEmpresa), @event.orderId));
            if(pedido.IsNull())
            {
                IfoodEntregadorPendente.Guardar(usuarioIdentity.IdEmpresa, @event.orderId, workerName, metadata.Value<string>("workerExternalUuid"));
                return;
            }

            pedido.AtribuirEntregador(usuarioIdentity.NomeUsuario, workerName, metadata.Value<string>("workerExternalUuid"));
            await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
            NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
        }

        /// <summary>
        /// This undoes AtribuirEntregador. When the order is not stored yet, the parked entry for
        /// that worker's external id is dropped, so that SalvarPedido does not attach a courier who
        /// has already been released.
        /// </summary>
        private async Task DesalocarEntregador(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            var metadata = @event.metadata as JObject;
            if (metadata.IsNull())
            {
                return;
            }

            var pedido = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(PedidoIfoodSpecifications.PorEmpresa(usuarioIdentity.IdEmpresa), @event.orderId));
            if (pedido.IsNull())
            {
                IfoodEntregadorPendente.Remover(usuarioIdentity.IdEmpresa, @event.orderId, metadata.Value<string>("workerExternalUuid"));
                return;
            }

            pedido.DesalocarEntregador(usuarioIdentity.NomeUsuario, metadata.Value<string>("workerExternalUuid"));
            await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
            NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
        }

        /// <summary>
        /// Restaurant accounts fetch the order directly. Every other account fetches a virtual bag
        /// and maps it to the same Order type, so callers never need to know which kind of account
        /// produced the order.
        /// </summary>
        private async Task<Order> ObterOrderDetalhe(IUsuarioIdentity usuarioIdentity, string orderId)
        {
            var apiService = _ifoodService.GetApiService(usuarioIdentity.IdEmpresa);
            if(apiService.IsRestaurante())
            {                
                return await apiService.GetApi().GetAsync<GetOrder, Order>(GetOrder.Criar().ComId(orderId));
            }
            else
            {                
                var virtualBag = await apiService.GetApi().GetAsync<GetOrderVirtualBag, VirtualBag>(GetOrderVirtualBag.Criar().ComId(orderId));
                return VirtualBagMapper.ToOrder(virtualBag);
            }
        }

        /// <summary>
        /// An update for an unknown order falls back to a full integration with prontoParaFaturar
        /// set. A known order is overwritten with fresh details from the API and marked ready to
        /// invoice.
        /// </summary>
        private async Task AtualizarPedidoIntegrado(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            var pedido = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(PedidoIfoodSpecifications.PorEmpresa(usuarioIdentity.IdEmpresa), @event.orderId));
            if(pedido.IsNull())
            {
                await IntegrarPedido(usuarioIdentity, @event, true);
                return;
            }

            var order = await ObterOrderDetalhe(usuarioIdentity, @event.orderId);

            pedido.AtualizarPedido(order);
            pedido.ProntoParaFaturar(usuarioIdentity.NomeUsuario);
            await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
            NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
        }        

        /// <summary>
        /// Builds one acknowledgment per event id and sends them all in a single POST.
        /// </summary>
        private async Task ConfirmarLeituraEventos(IUsuarioIdentity usuarioIdentity, IEnumerable<Event> events)
        {
            var acks = events.Select(@event =>
            {
                return CreateAcknowledgment.Criar()
                    .Comid(@event.id);
            });
                
            await _ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetApi()
                .PostAsync<CreateAcknowledgment, CreateAcknowledgment>(acks);
        }

        /// <summary>
        /// Only restaurant accounts integrate an order from this event. Other account types return
        /// without doing anything.
        /// </summary>
        private async Task IntegrarPedidoRestaurante(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            if(!_ifoodService.GetApiService(usuarioIdentity.IdEmpresa).IsRestaurante())
            {
                return;
            }

            await IntegrarPedido(usuarioIdentity, @event);
        }    

        /// <summary>
        /// Duplicates are detected across all companies, not just the caller's, so an order id that
        /// is already stored is never integrated a second time.
        /// </summary>
        private async Task IntegrarPedido(IUsuarioIdentity usuarioIdentity, Event @event, bool prontoParaFaturar = false)
        {
            var pedidoExistente = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(PedidoIfoodSpecifications.All(), @event.orderId));
            if(pedidoExistente.IsNotNull())
            {
                return;
            }

            var order = await ObterOrderDetalhe(usuarioIdentity, @event.orderId);
            
            // The order is persisted before validation, so a validation failure never loses the
            // order.
            var pedidoSalvo = SalvarPedido(order, usuarioIdentity, prontoParaFaturar);

            try
            {
                ValidarPedido(order, usuarioIdentity.IdEmpresa);
            }
            catch (Exception e)
            {
                pedidoSalvo.RegistrarItensNaoMapeados(e.Message, usuarioIdentity.NomeUsuario);                
                _pedidoIfoodRepositoryWrite.Update(pedidoSalvo);
            }
            finally
            {
                NotificarPedidoIfood(pedidoSalvo);
            }
        }

        /// <summary>
        /// The pending courier is taken with Retirar, keyed by company and order id. This covers an
        /// assignment event that reached AtribuirEntregador before the order existed.
        /// </summary>
        private PedidoIfood SalvarPedido(Order order, IUsuarioIdentity usuarioIdentity, bool prontoParaFaturar)
        {
            var pedido = FluentFactory<PedidoIfoodFactory>.Init()
                .SetarEmpresaReferencia(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa))
                .SetarIfoodOrder(order)                
                .Criar();

            if (prontoParaFaturar)
            {
                pedido.ProntoParaFaturar(usuarioIdentity.NomeUsuario);
            }

            var entregadorPendente = IfoodEntregadorPendente.Retirar(usuarioIdentity.IdEmpresa, order.id);
            if (entregadorPendente.IsNotNull())
            {
                pedido.AtribuirEntregador(usuarioIdentity.NomeUsuario, entregadorPendente.Nome, entregadorPendente.IdExterno);
            }

            _pedidoIfoodRepositoryWrite.Add(pedido);

            return pedido;
        }

        /// <summary>
        /// Each order item must resolve to a company product. All problems are collected into a
        /// single message with one line each, and one exception is thrown at the end. For example,
        /// two bad items and one bad priced complement produce three lines in one exception.
        /// </summary>
        private void ValidarPedido(Order order, string idEmpresa)
        {
            var erro = new StringBuilder();

            foreach (var item in order.items.ToListEmptyWhenNull())
            {
                // The item's externalCode is looked up both as a menu item (cardapio) and as a
                // quick-menu item. Either match can point to the product.
                var cardapio = _cardapioRepositoryRead.FindOne(CardapioSpecification.PorItemCardapio(CardapioSpecification.All(), item.externalCode));

                var itemCardapio = cardapio?.ItensCardapio.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(item.externalCode)));

                var menuRapido = _menuRapidoRepositoryRead.FindOne(MenuRapidoSpecification.PorItemMenu(MenuRapidoSpecification.All(), item.externalCode));

                var itemMenuRapido = menuRapido?.ItensMenuRapido.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(item.externalCode)));

                // The menu item's product reference wins. If there is none, the quick-menu item's
                // reference is used, and if neither exists the lookup uses ObjectId.Empty.
                var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.GetById(itemCardapio.IsNull() ? itemMenuRapido?.ProdutoEmpresaReferencia ?? ObjectId.Empty : itemCardapio?.ProdutoEmpresaReferencia ?? ObjectId.Empty);

                // If no product was found through the menus, a non-blank EAN is tried as the iFood
                // code, restricted to this company.
                if (produtoServicoEmpresa.IsNull() && !string.IsNullOrWhiteSpace(item.ean))
                {
                    produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.FindOne(ProdutoServicoEmpresaSpecifications.PorEmpresa(ProdutoServicoEmpresaSpecifications.PorCodigoIfood(item.ean), idEmpresa));
                }

                if (produtoServicoEmpresa.IsNull())
                {
                    erro.Append($"- Item {item.name}: Código PDV Inválido.\n");
                }

                foreach (var complemento in item.options.ToListEmptyWhenNull())
                {
                    // Only complements with a nonzero price are checked. A free option with an
                    // unknown code does not count as an error.
                    if (complemento.price != 0 && _produtoServicoEmpresaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(complemento.externalCode)).IsNull())
                    {
                        erro.Append($"- Item {item.name} - Complemento {complemento.name}: Código PDV Inválido.\n");
                    }
                }
            }

            if (erro.Length > 0)
            {
                throw new Exception(erro.ToString());
            }
        }

        /// <summary>
        /// Scheduled deliveries (EntregaAgendada) skip the manual user notification, but they still
        /// publish NovoPedidoIfoodEvent.
        /// </summary>
        private void NotificarPedidoIfood(PedidoIfood pedidoIfood)
        {
            if(pedidoIfood.Situacao != SituacaoPedidoIfood.EntregaAgendada)
            {
                var notificacao = new NotificacaoMensagem(pedidoIfood.Id.ToStringEmptyWhenDefault(), "iFood - Novo pedido", "Novo pedido recebido no iFood", $"Número do pedido:  {pedidoIfood.Pedido.displayId}", pedidoIfood.Pedido.createdAt, pedidoIfood.EmpresaReferencia.ToStringEmptyWhenDefault(), TipoMensagemNotificacao.Manuais, string.Empty);

                _eventPublisher.Publish(new MensagemRequest(notificacao));
            }
            
            // The event's flag is true only when the order has no schedule and ItensNaoMapeados is
            // empty.
            _eventPublisher.Publish(new NovoPedidoIfoodEvent(pedidoIfood.EmpresaReferencia.ToStringEmptyWhenDefault(), PedidoIfoodProjection.ProjectedAsDto(pedidoIfood), pedidoIfood.Pedido.schedule.IsNull() && string.IsNullOrEmpty(pedidoIfood.ItensNaoMapeados)));
        }

        /// <summary>
        /// An order that is not found is ignored without error. Unlike courier events, a cancel or
        /// delivery that arrives before its order is stored is not parked for later.
        /// </summary>
        private async Task CancelarPedido(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            var pedido = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(PedidoIfoodSpecifications.PorEmpresa(usuarioIdentity.IdEmpresa), @event.orderId));
            if (pedido.IsNotNull())
            {
                pedido.Cancelar();
                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
                NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
            }
        }

        private async Task EntregarPedido(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            var pedido = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(PedidoIfoodSpecifications.PorEmpresa(usuarioIdentity.IdEmpresa), @event.orderId));
            if (pedido.IsNotNull())
            {
                pedido.Entregar(usuarioIdentity.NomeUsuario);
                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
                NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
            }
        }
    }
}
