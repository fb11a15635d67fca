/*
 * Turns one add-on of a restaurant table-bill item into a mobile order line, taking its product
 * reference from ItemMesaContaAdicional and its quantity context from the parent ItemMesaConta.
 * Instances start empty through Criar, and ComItem and ComAdicional each store their argument and
 * then return the instance produced by Build. PreencherDependencias has to run before CriarItem
 * and CriarDetDto, because it sets the product, price table, fiscal operation and tax percentages
 * that those methods use.
 */
#pragma warning disable 1591

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MongoDB.Bson;

    public partial class PedidoItemRestauranteAdicionalMobile : PedidoItemMobile
    {
        /// <summary>
        /// Private, so outside code gets an empty instance only through Criar.
        /// </summary>
        private PedidoItemRestauranteAdicionalMobile()
        {
        }

        public virtual ItemMesaConta Item { get; protected set; }

        public virtual ItemMesaContaAdicional Adicional { get; protected set; }

        /// <summary>
        /// Reads through Adicional, so ComAdicional must have been called first.
        /// </summary>
        public virtual ObjectId ProdutoEmpresaReferencia
        {
            get { return Adicional.ProdutoEmpresaReferencia; }
        }

        /// <summary>
        /// The fluent setters return this new instance, so callers must keep the returned value.
        /// </summary>
        protected virtual PedidoItemRestauranteAdicionalMobile Build()
        {
            return new PedidoItemRestauranteAdicionalMobile(Item, Adicional);
        }

        public static PedidoItemRestauranteAdicionalMobile Criar()
        {
            return new PedidoItemRestauranteAdicionalMobile();
        }

        public virtual PedidoItemRestauranteAdicionalMobile ComItem(ItemMesaConta item)
        {
            Item = item;

            return Build();
        }

        public virtual PedidoItemRestauranteAdicionalMobile ComAdicional(ItemMesaContaAdicional adicional)
        {
            Adicional = adicional;

            return Build();
        }

        public virtual void PreencherDependencias(PedidoMobile pedidoMobile, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa, TabelaPreco tabelaPreco)
        {
            // Matches the product by Id against the add-on's reference; `as` gives null when
            // nothing matches or the match is not a ProdutoEmpresa.
            ProdutoServicoEmpresa = produtosServicosEmpresa.FirstOrDefault(a => a.Id.Equals(ProdutoEmpresaReferencia)) as ProdutoEmpresa;
            TabelaPreco = tabelaPreco;

            // Non-contributor orders use the non-contributor rate. Otherwise the state comes from
            // the client's main national address, falling back to the company's address when the
            // client's address has no municipality or UF.
            var percentual = pedidoMobile.TributarComoNaoContribuinte ? ProdutoServicoEmpresa.To<ProdutoEmpresa>()?.TributacaoEstadual.ObterPercentualNaoContribuinte() : ProdutoServicoEmpresa.To<ProdutoEmpresa>()?.TributacaoEstadual
                .ObterPercentual(pedidoMobile.Cliente.Carteira.EnderecoPrincipal.To<EnderecoNacional>()?.Municipio?.Uf ?? pedidoMobile.Empresa.Carteira.EnderecoPrincipal.To<EnderecoNacional>().Municipio.Uf, pedidoMobile.ClienteEstrangeiro, pedidoMobile.Cliente.Classificacao, true);
            OperacaoFiscal = percentual.OperacaoFiscal;
            Percentual = percentual;

            // IBS/CBS percentages are resolved after the state tax, with the same contributor and
            // UF rules.
            PreencherTributacoesReformaTributaria(pedidoMobile, ProdutoServicoEmpresa);
        }

        private void PreencherTributacoesReformaTributaria(PedidoMobile pedidoMobile, ProdutoServicoEmpresa produto)
        {
            var percentualReformaTributaria = pedidoMobile.TributarComoNaoContribuinte ? produto.TributacaoIbsCbs.ObterPercentualNaoContribuinte() : produto.TributacaoIbsCbs.ObterPercentual(pedidoMobile.Cliente.Carteira.EnderecoPrincipal.To<EnderecoNacional>()?.Municipio?.Uf ?? pedidoMobile.Empresa.Carteira.EnderecoPrincipal.To<EnderecoNacional>().Municipio.Uf, pedidoMobile.ClienteEstrangeiro, pedidoMobile.Cliente.Classificacao, true);

            // A null result leaves any earlier PercentualReformaTributaria in place.
            if (HelperObject.IsNull(percentualReformaTributaria))
                return;

            PercentualReformaTributaria = percentualReformaTributaria;
        }

        public virtual IItem CriarItem(PedidoMobile pedidoMobile, TipoMovimentacao tipoMovimentacao)
        {
            var produto = HelperObject.To<ProdutoEmpresa>(ProdutoServicoEmpresa);
            // Stock moves the add-on quantity times the parent quantity, e.g. 2 per item on an
            // item of quantity 3 moves 6 units. A null product gives null stock.
            var estoque = produto?.Estoque.Criar(Adicional.Quantidade * Item.Quantidade);

            // When a price table is set, its current sale price is used. Otherwise the add-on's
            // own unit price is used.
            var precoUnitario = TabelaPreco.IsNotNull() ? ProdutoServicoEmpresa.Preco.SetarTabelaPreco(TabelaPreco.Id).PrecoVendaVigente : Adicional.PrecoUnitario;

            return CriarItemFactory(pedidoMobile, tipoMovimentacao)
                .SetarEstoque(estoque)
                .SetarPrecoUnitario(precoUnitario)
                .Criar();
        }

        public virtual decimal ObterTotal()
        {
            // The add-on computes its own total, scaled by the parent item's quantity.
            return Adicional.ObterValorTotal(Item.Quantidade);
        }

        public override DetDto CriarDetDto(PedidoMobile pedidoMobile, int numeroItem)
        {
            var det = base.CriarDetDto(pedidoMobile, numeroItem);

            // The fiscal detail uses the parent item's quantity with the add-on's unit price, and
            // taxes are computed for that same quantity.
            det.Quantidade = Item.Quantidade;
            det.PrecoUnitario = Adicional.PrecoUnitario;
            det.Imposto = ObterImposto(Item.Quantidade);

            return det;
        }
    }
}
