/*
 * Applies incoming iFood order events to the orders stored for the current user's company, and
 * maps item EANs to the company's products. Each event handler follows the same steps: find the
 * order by the event's orderId within the user's company, run one domain transition on it, then
 * save it with UpdateAsync. Most handlers then push the projected DTO through
 * NotificarAtualizacaoPedidoIfood. If no matching order is found, the event is ignored without any
 * error. ObterProdutosPorEan is a separate lookup helper that does not take part in event
 * handling.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Events;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;
using Newtonsoft.Json.Linq;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class PedidoIfoodAppService : IPedidoIfoodAppService
    {
        private async Task ConcluirPedido(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            // The company filter is combined with the orderId, so an event for an order stored
            // under another company finds nothing and changes nothing.
            var pedido = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(
                           EntityBaseEmpresaSpecification<PedidoIfood>.PorEmpresa(usuarioIdentity.IdEmpresa), @event.orderId));
            if (HelperObject.IsNotNull(pedido))
            {
                // The user's name is passed so the domain can record who completed the order.
                pedido.Concluir(usuarioIdentity.NomeUsuario);
                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
                NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
            }
        }

        private async Task ConfirmarPedido(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            var pedido = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(
                   EntityBaseEmpresaSpecification<PedidoIfood>.PorEmpresa(usuarioIdentity.IdEmpresa), @event.orderId));
            // The status check means a repeated confirmation event leaves an already confirmed
            // order untouched and sends no notification.
            if (HelperObject.IsNotNull(pedido) && pedido.Situacao != SituacaoPedidoIfood.PedidoConfirmado)
            {
                // The fixed text states that the confirmation came from outside this application.
                pedido.Confirmar(usuarioIdentity.NomeUsuario, "Pedido confirmado pelo estabelecimento através de outro aplicativo");
                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
                NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
            }
        }

        private async Task ProcessarFalhaCancelamento(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            var pedido = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(
                   EntityBaseEmpresaSpecification<PedidoIfood>.PorEmpresa(usuarioIdentity.IdEmpresa), @event.orderId));
            if (HelperObject.IsNotNull(pedido))
            {
                // No user name is passed here, unlike the accepted and denied cancellation
                // handlers.
                pedido.ProcessarFalhaCancelamento();
                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
                NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
            }
        }

        private async Task ProcessarCancelamentoSolicitadoPeloConsumidor(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            var pedido = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(
                   EntityBaseEmpresaSpecification<PedidoIfood>.PorEmpresa(usuarioIdentity.IdEmpresa), @event.orderId));
            if (HelperObject.IsNotNull(pedido))
            {
                // After saving, the notification lets listeners see that the consumer asked to
                // cancel.
                pedido.ProcessarCancelamentoSolicitadoPeloConsumidor();
                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
                NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
            }
        }

        /// <summary>
        /// This handler saves the order but sends no NotificarAtualizacaoPedidoIfood notification,
        /// unlike the handlers above.
        /// </summary>
        private async Task ProcessarCancelamentoAceito(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            var pedido = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(
                   EntityBaseEmpresaSpecification<PedidoIfood>.PorEmpresa(usuarioIdentity.IdEmpresa), @event.orderId));
            if (HelperObject.IsNotNull(pedido))
            {
                pedido.ProcessarCancelamentoAceito(usuarioIdentity.NomeUsuario);
                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
            }
        }

        private async Task ProcessarAlteracaoEndereco(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            var pedido = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(
                   EntityBaseEmpresaSpecification<PedidoIfood>.PorEmpresa(usuarioIdentity.IdEmpresa), @event.orderId));
            if (HelperObject.IsNotNull(pedido))
            {
                // The metadata is cast through object to JObject. If it has no "address" key,
                // endereco is null and the event is still published with a null address.
                var endereco = ((JObject)(object)@event.metadata)["address"]?.ToObject<Address>();
                // The event is published before ProcessarAlteracaoEndereco runs, so its DTO shows
                // the order as it was before this change.
                _eventPublisher.Publish(new AlteracaoEnderecoPedidoIfoodEvent(pedido.EmpresaReferencia.ToStringEmptyWhenDefault(),
                    PedidoIfoodProjection.ProjectedAsDto(pedido), endereco));
                pedido.ProcessarAlteracaoEndereco(usuarioIdentity.NomeUsuario);
                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
            }
        }

        /// <summary>
        /// Like ProcessarCancelamentoAceito, this saves without sending a notification.
        /// </summary>
        private async Task ProcessarCancelamentoNegado(IUsuarioIdentity usuarioIdentity, Event @event)
        {
            var pedido = _pedidoIfoodRepositoryRead.FindOne(PedidoIfoodSpecifications.PorReference(
                   EntityBaseEmpresaSpecification<PedidoIfood>.PorEmpresa(usuarioIdentity.IdEmpresa), @event.orderId));
            if (HelperObject.IsNotNull(pedido))
            {
                pedido.ProcessarCancelamentoNegado(usuarioIdentity.NomeUsuario);
                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
            }
        }

        /// <summary>
        /// Returns a map from EAN to company product, but only for order items that are not already
        /// linked to a menu or quick-menu item. EANs with no matching product are left out, so the
        /// result can be empty.
        /// </summary>
        private IDictionary<string, ProdutoServicoEmpresa> ObterProdutosPorEan(PedidoIfood pedidoIfood, 
            IEnumerable<ItemCardapio> itensCardapios, IEnumerable<ItemMenuRapido> itensMenu, string idEmpresa)
        {
            // Item Ids are turned into strings so they can be compared with each iFood item's
            // externalCode.
            var codigosVinculados = itensCardapios.Select(item => item.Id.ToString())
                .Concat(itensMenu.Select(item => item.Id.ToString())).ToList();

            // Items whose externalCode is linked, or whose ean is blank, are skipped. Distinct
            // runs one repository lookup per EAN and keeps ToDictionary from failing on duplicate
            // keys. Example: two unlinked items with EAN "789" and one with a blank EAN give one
            // lookup for "789". The result is {"789": product} if the product exists, or an empty
            // map if it does not.
            return pedidoIfood.Pedido.items.Where(item =>
                !codigosVinculados.Contains(item.externalCode) && !string.IsNullOrWhiteSpace(item.ean))
                .Select(item => item.ean).Distinct()
                .Select(ean => new
                {
                    Ean = ean,
                    ProdutoEmpresa =
                    _produtoServicoEmpresaRepositoryRead.FindOne(
                        ProdutoServicoEmpresaSpecifications.PorEmpresa(
                            ProdutoServicoEmpresaSpecifications.PorCodigoIfood(ean), idEmpresa))
                })
                .Where(produto => HelperObject.IsNotNull(produto.ProdutoEmpresa))
                .ToDictionary(produto => produto.Ean, produto => produto.ProdutoEmpresa);
        }
    }
}
