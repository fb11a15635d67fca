/*
 * Keeps an order received from the iFood order API as a stored aggregate scoped to one company,
 * and records its lifecycle as a list of history entries. Almost every lifecycle method builds an
 * entry with the fluent HistoricoPedidoIfood builder and passes it to AdicionarHistorico, which
 * appends it and copies its situation onto the order. The current Situacao is therefore the
 * situation of the latest entry, except where Faturar and RemoverHistoricoFaturado set it
 * directly. Methods that only log an event pass the current Situacao, so the state stays the same.
 * CriarItensPainelPedido turns the order's items into restaurant panel items by matching them
 * against menus, quick menus and company products.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MoreLinq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood
{
    [CollectionName("PedidosIfood")]
    public class PedidoIfood : EntityVersao, IEntityEmpresa
    {
        /// <summary>
        /// Backing list for Historicos. The parameterless constructor leaves it null until
        /// Historicos is assigned, so AdicionarHistorico needs one of those two paths to have run
        /// first.
        /// </summary>
        private IList<HistoricoPedidoIfood> _historicos;

        public PedidoIfood()
        {
        }

        public PedidoIfood(string nomeUsuario, ObjectId empresaReferencia, Order pedido, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(versao, id)
        {
            _historicos = new List<HistoricoPedidoIfood>();
            EmpresaReferencia = empresaReferencia;
            Pedido = pedido;
            SolicitadoEntregador = null;
            // The comparison is exact and case-sensitive: "DELIVERY" gives Delivery, "TAKEOUT"
            // gives Retirada, and any other value, including "delivery", falls through to Mesa.
            Tipo = pedido.orderType.Equals("DELIVERY") ? TipoPedidoIfood.Delivery : (pedido.orderType.Equals("TAKEOUT") ? TipoPedidoIfood.Retirada : TipoPedidoIfood.Mesa);
            AdicionarInformacaoPesquisa(pedido.displayId);
            // Split with an empty separator array splits on whitespace, so a customer named "Ana
            // Maria Souza" adds three search terms.
            AdicionarInformacaoPesquisa(pedido.customer.name.Split(new char[0]));
            // Must run after _historicos is created above; the first entry sets Situacao to
            // Aberto.
            adicionarHistoricoIntegrado(nomeUsuario);
        }

        #region Properties

        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual Order Pedido { get; protected set; }
        public virtual SolicitacaoCancelamento SolicitacaoCancelamento { get; protected set; }
        public virtual SituacaoPedidoIfood Situacao { get; protected set; }
        public virtual TipoPedidoIfood Tipo { get; protected set; }
        /// <summary>
        /// Null means a courier was never requested. SolicitarEntregador sets it to true and
        /// CanceladoEntregador sets it to false.
        /// </summary>
        public virtual bool? SolicitadoEntregador { get; set; }
        public virtual string NomeEntregador { get; protected set; }
        public virtual string IdExternoEntregador { get; protected set; }
        public virtual string ItensNaoMapeados { get; protected set; }

        /// <summary>
        /// The setter copies the incoming sequence with ToList, so later appends go to a private
        /// list and not to the caller's collection.
        /// </summary>
        public virtual IEnumerable<HistoricoPedidoIfood> Historicos
        {
            get => _historicos;
            protected set => _historicos = value.ToList();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Appending and setting Situacao together keeps the order's state equal to the newest
        /// history entry's state.
        /// </summary>
        internal virtual void AdicionarHistorico(HistoricoPedidoIfood historicoPedidoIfood)
        {
            _historicos.Add(historicoPedidoIfood);
            Situacao = historicoPedidoIfood.Situacao;
        }

        private void adicionarHistoricoIntegrado(string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Pedido integrado via API").ComSituacao(SituacaoPedidoIfood.Aberto));
        }

        public virtual void AtualizarPedido(Order pedido)
        {
            // A null update is ignored, so the last known order data is kept.
            if (pedido.IsNull()) return;
            Pedido = pedido;
        }

        public virtual void Confirmar(string nomeUsuario, string observacao = "Pedido confirmado pelo estabelecimento")
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao(observacao).ComSituacao(SituacaoPedidoIfood.Confirmado));
        }

        public virtual void Preparar(string nomeUsuario, string observacao = "Pedido preparado pelo estabelecimento")
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao(observacao).ComSituacao(SituacaoPedidoIfood.Confirmado));
        }

        /// <summary>
        /// Records the request under the current Situacao, so only the flag changes and the state
        /// does not.
        /// </summary>
        public virtual void SolicitarEntregador(string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Solicitado entregador através da API").ComSituacao(Situacao));
            SolicitadoEntregador = true;
        }

        public virtual void CanceladoEntregador(string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Cancelada solicitação entregador através da API").ComSituacao(Situacao));
            SolicitadoEntregador = false;
        }

        public virtual void AtribuirEntregador(string nomeUsuario, string nomeEntregador, string idExternoEntregador)
        {
            NomeEntregador = nomeEntregador;
            IdExternoEntregador = idExternoEntregador;

            // The driver fields are set before the entry is logged. DesalocarEntregador later
            // compares against IdExternoEntregador.
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao(string.Format("Entregador {0} atribuído pelo iFood", nomeEntregador)).ComSituacao(Situacao));
        }

        public virtual void DesalocarEntregador(string nomeUsuario, string idExternoEntregador)
        {
            // With no driver assigned there is nothing to release, and no history entry is
            // written.
            if (NomeEntregador.IsNullOrEmpty())
            {
                return;
            }

            // An unassign event for a different driver is ignored. Example: the stored id is "A1"
            // and the event carries "B2", so the current driver stays assigned.
            if (!string.Equals(IdExternoEntregador, idExternoEntregador))
            {
                return;
            }

            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao(string.Format("Entregador {0} desalocado pelo iFood", NomeEntregador)).ComSituacao(Situacao));
            NomeEntregador = null;
            IdExternoEntregador = null;
        }

        public virtual void Terminar(string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Pedido concluído").ComSituacao(SituacaoPedidoIfood.Concluido));
        }

        public virtual void Despachar(string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Pedido saiu para entrega").ComSituacao(SituacaoPedidoIfood.Despachado));
        }

        public virtual void Entregar(string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Entrega confirmada através da API").ComSituacao(SituacaoPedidoIfood.Entregue));
        }

        /// <summary>
        /// Keeps the state from before the Faturado entry is added so it can be restored below.
        /// </summary>
        public virtual void Faturar(string nomeUsuario)
        {
            var situacaoAnterior = Situacao;

            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Faturado pelo estabelecimento").ComSituacao(SituacaoPedidoIfood.Faturado));

            // The Faturado entry is still logged, but an order that was Entregue or Finalizado
            // keeps that state. Example: Entregue stays Entregue after billing, while Confirmado
            // becomes Faturado.
            if (situacaoAnterior == SituacaoPedidoIfood.Entregue || situacaoAnterior == SituacaoPedidoIfood.Finalizado)
            {
                Situacao = situacaoAnterior;
            }
        }

        public virtual void ProntoParaFaturar(string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Pedido pronto para faturar").ComSituacao(SituacaoPedidoIfood.ProntoFaturar));
        }

        public virtual void RemoverHistoricoFaturado()
        {
            // Removes only the first Faturado entry. If there is none, Remove gets null and the
            // list is left unchanged.
            _historicos.Remove(_historicos.FirstOrDefault(x => x.Situacao == SituacaoPedidoIfood.Faturado));

            // Recomputes the state from whatever entry is now last, undoing the change that
            // billing made to Situacao.
            Situacao = _historicos.LastOrDefault().Situacao;
        }

        public virtual void Finalizar(string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Pedido finalizado manualmente pelo estabelecimento").ComSituacao(SituacaoPedidoIfood.Finalizado));
        }

        public virtual void Concluir(string nomeUsuario)
        {
            // Records Finalizado, the same state as Finalizar, with a different observation.
            // Terminar is the method that records Concluido.
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Pedido concluído através da API").ComSituacao(SituacaoPedidoIfood.Finalizado));
        }

        public virtual void Cancelar()
        {
            // The user and reason come from the pending cancellation request. The null-conditional
            // operators let this run with no request, which logs null user and observation. The
            // request is cleared afterwards.
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(SolicitacaoCancelamento?.NomeUsuario).ComObservacao(SolicitacaoCancelamento?.Motivo).ComSituacao(SituacaoPedidoIfood.Cancelado));
            SolicitacaoCancelamento = null;
        }

        public virtual void SetarSolicitacaoCancelamento(SolicitacaoCancelamento solicitacaoCancelamento)
        {
            // The entry is built from the argument before it is stored, so the argument must not
            // be null.
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(solicitacaoCancelamento.NomeUsuario).ComObservacao("Solicitado cancelamento pelo estabelecimento").ComSituacao(SituacaoPedidoIfood.SolicitadoCancelamento));
            SolicitacaoCancelamento = solicitacaoCancelamento;
        }

        public virtual void ProcessarFalhaCancelamento()
        {
            // Reads SolicitacaoCancelamento without a null check, so a request must already be
            // pending. The request is not cleared here.
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(SolicitacaoCancelamento.NomeUsuario).ComObservacao("Cancelamento negado pela API").ComSituacao(SituacaoPedidoIfood.MotivoAlteracaoEstado));
        }

        public virtual void ProcessarCancelamentoSolicitadoPeloConsumidor()
        {
            // Also expects SolicitacaoCancelamento to be set, because its user is taken for the
            // entry.
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(SolicitacaoCancelamento.NomeUsuario).ComObservacao("Cancelamento solicitado pelo consumidor").ComSituacao(SituacaoPedidoIfood.CancelamentoPendente));
        }

        public virtual void ProcessarCancelamentoAceito(string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Cancelamento aceito pelo estabelecimento").ComSituacao(SituacaoPedidoIfood.CancelamentoAceito));
        }

        public virtual void ProcessarCancelamentoNegado(string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Cancelamento negado pelo estabelecimento").ComSituacao(SituacaoPedidoIfood.MotivoAlteracaoEstado));
        }

        public virtual void ProcessarAlteracaoEndereco(string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Solicitação de alteração do endereço de entrega solicitada pelo consumidor").ComSituacao(Situacao));
        }

        public virtual void AlteracaoEnderecoAceita(string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Solicitação de alteração do endereço de entrega aceita").ComSituacao(Situacao));
        }

        public virtual void AlteracaoEnderecoNegada(string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao("Solicitação de alteração do endereço de entrega negada").ComSituacao(Situacao));
        }

        public virtual void RegistrarItensNaoMapeados(string itensNaoMapeados, string nomeUsuario)
        {
            // Keeps the text on the order and also copies it into the history observation.
            ItensNaoMapeados = itensNaoMapeados;
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao(string.Format("Itens não mapeados no sistema:\n{0}", itensNaoMapeados)).ComSituacao(Situacao));
        }

        public virtual void Rejeitar(string motivo, string nomeUsuario)
        {
            AdicionarHistorico(HistoricoPedidoIfood.Criar().ComUsuario(nomeUsuario).ComObservacao(string.Format("O pedido não pode ser integrado.\nMotivo:\n{0}", motivo)).ComSituacao(SituacaoPedidoIfood.Rejeitado));
        }

        /// <summary>
        /// The result is a deferred LINQ query. The lookups run when the caller enumerates it, and
        /// they run again on every enumeration.
        /// </summary>
        public virtual IEnumerable<ItemPedidoRestaurantePedido> CriarItensPainelPedido(IEnumerable<Cardapio> cardapios, IEnumerable<MenuRapido> menus, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa, IEnumerable<ProdutoServico> produtos, IDictionary<string, ProdutoServicoEmpresa> produtosPorEan, string nomeUsuario)
        {
            try
            {
                // For each order item, the code first looks for a menu holding an entry whose Id
                // text equals externalCode, and only if none is found, a quick menu.
                // definirProdutoEmpresa then resolves the company product, and items with no
                // product are dropped. When neither menu matched (the EAN path), any menu or quick
                // menu that lists the product supplies the printer. Priced options become add-ons
                // and zero-price options become notes. Example: "Sem cebola" at 0 and "Bacon" at
                // 2.5 with note "bem passado" give notes ["Sem cebola; ", "bem passado"] and the
                // add-on "  +1x Bacon". The menu's printer comes first, then the quick menu's
                // printer, otherwise ObjectId.Empty. Items that the factory returns as null are
                // skipped.
                return
                    from item in Pedido.items
                    let cardapio = cardapios.FirstOrDefault(c => c.ItensCardapio.Any(x => x.Id.ToString().Equals(item.externalCode)))
                    let menu = cardapio == null ? menus.FirstOrDefault(c => c.ItensMenuRapido.Any(x => x.Id.ToString().Equals(item.externalCode))) : null
                    let produtoEmpresa = definirProdutoEmpresa(item, cardapio, menu, produtosEmpresa, produtosPorEan)
                    let produto = produtoEmpresa.IsNotNull() ? produtos.FirstOrDefault(x => x.Id.Equals(produtoEmpresa.ProdutoServicoReferencia)) : null
                    where produto.IsNotNull()
                    let cardapioProduto = cardapio == null && menu == null ? cardapios.FirstOrDefault(c => c.ItensCardapio.Any(x => x.ProdutoEmpresaReferencia.Equals(produtoEmpresa.Id))) : cardapio
                    let menuProduto = cardapio == null && menu == null ? (cardapioProduto == null ? menus.FirstOrDefault(c => c.ItensMenuRapido.Any(x => x.ProdutoEmpresaReferencia.Equals(produtoEmpresa.Id))) : null) : menu
                    let itensAdicionais = item.options.ToListEmptyWhenNull().Where(x => x.price > 0)
                    let itensAdicionaisDescricao = new List<string>(from option in item.options.ToListEmptyWhenNull()
                                                                    where option.price == 0
                                                                    select option.name + "; ")
                    let observacoesItem = !item.observations.IsNullOrEmpty() || itensAdicionaisDescricao.Any() ? new List<string>(itensAdicionaisDescricao) { item.observations } : Enumerable.Empty<string>()
                    let itemPedidoRestaurantePedido = FluentFactory<ItemPedidoRestauranteFactory>
                        .Init()
                        .SetarNumeroPedido(Pedido.displayId)
                        .SetarCodigo(produto.CodigoInterno)
                        .SetarDescricao(item.name)
                        .SetarEmpresaReferencia(EmpresaReferencia)
                        .SetarImpressoraProdutoReferencia(produtoEmpresa.ImpressoraReferencia)
                        .SetarImpressoraReferencia((cardapioProduto != null ? cardapioProduto.ImpressoraReferencia : (menuProduto != null ? menuProduto.ImpressoraReferencia : ObjectId.Empty)))
                        .SetarObservacoes(observacoesItem)
                        .SetarQuantidade(item.quantity)
                        .SetarUnidade(produto.UnidadeMedida.Sigla)
                        .SetarValorUnitario(item.unitPrice)
                        .SetarNomeUsuario(nomeUsuario)
                        .SetarAdicionais(itensAdicionais.Select(o => string.Format("  +{0:0.###}x {1}", o.quantity, o.name)))
                        .Criar<ItemPedidoRestaurantePedido>()
                    where itemPedidoRestaurantePedido.IsNotNull()
                    select itemPedidoRestaurantePedido;
            }
            catch (Exception e)
            {
                // Logs the exception and rethrows it with its original stack. Only errors raised
                // while the query is built reach this handler.
                Console.WriteLine(e);
                throw;
            }
        }

        private static ProdutoServicoEmpresa definirProdutoEmpresa(Item item, Cardapio cardapio, MenuRapido menu, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa, IDictionary<string, ProdutoServicoEmpresa> produtosPorEan)
        {
            // Finds the menu or quick-menu entry with the same external code and takes its
            // company-product reference. The quick menu is consulted only when the menu yields
            // nothing.
            var referencia = cardapio?.ItensCardapio.FirstOrDefault(x => x.Id.ToString().Equals(item.externalCode))?.ProdutoEmpresaReferencia ?? menu?.ItensMenuRapido.FirstOrDefault(x => x.Id.ToString().Equals(item.externalCode))?.ProdutoEmpresaReferencia;

            if (referencia.HasValue)
            {
                // A reference that points to a product missing from produtosEmpresa returns null,
                // without trying the EAN.
                return produtosEmpresa.FirstOrDefault(x => x.Id.Equals(referencia.Value));
            }

            // The EAN fallback applies only when no menu entry matched. A blank EAN, or one not in
            // the dictionary, returns null, which excludes the item.
            return !string.IsNullOrWhiteSpace(item.ean) && produtosPorEan.TryGetValue(item.ean, out var produtoEmpresa) ? produtoEmpresa : null;
        }

        #endregion
    }
}
