/*
 * Builds the order-panel items for one stored iFood order and returns them as DTOs with their
 * printers. The order's item external codes are matched against menus and quick menus, the company
 * products those items (and their add-ons and bonuses) point to are loaded, and further products
 * are found by EAN. The order entity then turns all of this into panel items. They are saved and
 * an update event is published only when the company configuration enables the order panel and the
 * caller asks for production printing. Finally, the printers the items reference are loaded for
 * the projection.
 */
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IPedidoIfoodAppService = MelriRa.Application.Core.Contracts.MovimentacoesModulo.IPedidoIfoodAppService;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios.CardapioSpecification;
using static MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido.MenuRapidoSpecification;
using MelriRa.Application.Main.Dto.CadastrosModulo.ProdutosModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class PedidoIfoodAppService : IPedidoIfoodAppService
    {
        private static readonly TimeSpan IntervaloSincronizacaoProdutos = TimeSpan.FromMinutes(30);

        public async Task<IEnumerable<ItemPedidoRestauranteDto>> ObterItensPedidoRestaurante(string pedidoReferencia, bool restauranteImprimirAmbienteProducaoPainelPedido, IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                // The reference string is parsed to an object id and the order is read by that id;
                // each order item's externalCode is parsed the same way below.
                var pedidoIfood = _pedidoIfoodRepositoryRead.GetById(HelperObjectId.TryParseReferencia(pedidoReferencia));
                // Finds menus and quick menus containing any item whose id matches an order item's
                // externalCode, so one query per repository covers the whole order.
                var resultCardapio = _cardapioRepositoryRead.Find(PorItensCardapio(EntitySpecification<Cardapio>.All(),
                    pedidoIfood.Pedido.items.Select(item => HelperObjectId.TryParseReferencia(item.externalCode))));
                var resultMenu = _menuRapidoRepositoryRead.Find(PorItensMenu(EntitySpecification<MenuRapido>.All(),
                    pedidoIfood.Pedido.items.Select(item => HelperObjectId.TryParseReferencia(item.externalCode))));
            
                IEnumerable<ItemCardapio> itensCardapio;
                IEnumerable<ItemMenuRapido> itensMenu;
                // A null repository result becomes an empty list so the SelectMany and Union
                // chains below still run.
                if (HelperObject.IsNull(resultCardapio))
                {
                    itensCardapio = new List<ItemCardapio>();
                }
                else
                {
                    // Menus may contain items not in the order, so only items whose id string
                    // equals an externalCode are kept. The match is on strings, so an externalCode
                    // must equal the id's string form exactly.
                    itensCardapio = resultCardapio.SelectMany(cardapio => cardapio.ItensCardapio)
                        .Where(itemCardapio => HelperBool.In(itemCardapio.Id.ToString(),
                            pedidoIfood.Pedido.items.Select(item => item.externalCode).ToArray()));    
                }

                if (HelperObject.IsNull(resultMenu))
                {
                    itensMenu = new List<ItemMenuRapido>();
                }
                else
                {
                    itensMenu = resultMenu.SelectMany(cardapio => cardapio.ItensMenuRapido)
                        .Where(itemCardapio => HelperBool.In(itemCardapio.Id.ToString(),
                            pedidoIfood.Pedido.items.Select(item => item.externalCode).ToArray()));
                }
                
                // Collects the company product references of the matched menu items plus their
                // add-ons; Union drops repeated references.
                var itensCardapio2 = itensCardapio.Select(x => x.ProdutoEmpresaReferencia).Union(itensCardapio.SelectMany(itemCardapio => 
                    itemCardapio.Adicionais.Select(itemAdicional => itemAdicional.ProdutoEmpresaReferencia)));
                
                // Same for quick-menu items, taking add-ons and bonuses from every group of each
                // item.
                var itensCardapio3 = itensMenu.Select(x => x.ProdutoEmpresaReferencia)
                    .Union(itensMenu.SelectMany(itemCardapio =>
                        itemCardapio.GruposMenu
                            .SelectMany(t => t.Adicionais).Select(itemAdicional =>
                                itemAdicional.ProdutoEmpresaReferencia)))
                    .Union(itensMenu.SelectMany(itemCardapio =>
                        itemCardapio.GruposMenu
                            .SelectMany(y => y.Bonificacoes)
                            .Select(itemAdicional => itemAdicional.ProdutoEmpresaReferencia)));

                // Loads all referenced company products in one lookup by id.
                var produtosServicoEmpresa = _produtoServicoEmpresaRepositoryRead.GetIn(produtoServicoEmpresa => 
                    produtoServicoEmpresa.Id, itensCardapio2.Union(itensCardapio3));
                
                // Second source of products, found by EAN; its Values are company products and it
                // is checked for any entries below.
                var produtosServicoEmpresaPorEan = ObterProdutosPorEan(pedidoIfood, itensCardapio, itensMenu, usuarioIdentity.IdEmpresa);

                // When EAN matches exist, the company's online-delivery menus and quick menus are
                // merged in. ToListEmptyWhenNull lets a null side count as empty. Grouping by Id
                // and taking the first drops duplicates, so a menu already found keeps its earlier
                // instance.
                if (produtosServicoEmpresaPorEan.Any())
                {
                    resultCardapio = resultCardapio.ToListEmptyWhenNull().Concat(_cardapioRepositoryRead.ObterCardapiosDeliveryOnline(usuarioIdentity.IdEmpresa)
                        .ToListEmptyWhenNull())
                            .GroupBy(cardapio => cardapio.Id)
                            .Select(grupo => grupo.First())
                            .ToList();
                    
                    resultMenu = resultMenu.ToListEmptyWhenNull().Concat(_menuRapidoRepositoryRead
                        .ObterMenusDeliveryOnline(usuarioIdentity.IdEmpresa)
                            .ToListEmptyWhenNull()).GroupBy(menu => menu.Id)
                                .Select(grupo => grupo.First())
                                .ToList();
                }
                
                // Loads the base product records behind both the id-matched and the EAN-matched
                // company products.
                var produtoServicos = _produtoServicoRepositoryRead.GetIn(produtoServico =>
                    produtoServico.Id, produtosServicoEmpresa
                        .Concat(produtosServicoEmpresaPorEan.Values)
                            .Select(produtoServicoEmpresa => produtoServicoEmpresa.ProdutoServicoReferencia));

                // The entity assembles the panel items, stamping the user name; a null result
                // becomes an empty list.
                var itensPedido = pedidoIfood.CriarItensPainelPedido(resultCardapio, resultMenu, produtosServicoEmpresa,
                    produtoServicos, produtosServicoEmpresaPorEan,
                        usuarioIdentity.NomeUsuario).ToListEmptyWhenNull();
                
                // Both flags must be true to persist. Otherwise the items are still built and
                // returned, but nothing is saved and no event is sent.
                if (ObterConfiguracao(usuarioIdentity.IdEmpresa).Saida.UtilizarPainelPedidos.Valor)
                {
                    if (restauranteImprimirAmbienteProducaoPainelPedido)
                    {
                        await _itemPedidoRestauranteRepositoryWrite.AddAsync(itensPedido);
                        // Published after the awaited save, so subscribers refreshing the panel
                        // for this company can read the new items.
                        _eventPublisher.Publish(new AtualizarItensPedidosRequest(usuarioIdentity.IdEmpresa));
                    }
                }

                // Gathers both the item-level printer and the product's printer; Union merges the
                // two lists without repeats.
                var impressoraReferencias = itensPedido
                    .Select(i => i.ImpressoraReferencia)
                        .Union(itensPedido.Select(i => i.ImpressoraProdutoReferencia)).Distinct();

                var impressoras = _impressoraRepositoryRead.GetIn(x => x.Id, impressoraReferencias);

                // Projection pairs each item with its loaded printers.
                return ItemPedidoRestauranteProjection.ProjectAsCollectionDto(itensPedido, impressoras);
            }
            catch (Exception e)
            {
                // Writes the exception to the console, then rethrows with `throw;` so callers get
                // the original stack trace.
                Console.WriteLine(e);
                throw;
            }
        }
    }
}
