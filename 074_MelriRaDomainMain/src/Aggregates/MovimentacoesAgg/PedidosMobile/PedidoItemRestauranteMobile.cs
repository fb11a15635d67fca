/*
 * Turns one restaurant table-account line (ItemMesaConta) into a mobile order item, adding stock,
 * add-ons, a price table, discounts and a surcharge. An instance starts empty from Criar and is
 * filled through the Com* methods. Each Com* method sets the value on the receiver and then
 * returns a fresh copy from Build. PreencherDependencias resolves the price table, the product and
 * the state and IBS/CBS tax percentages from lists the caller passes in. CriarItem and CriarDetDto
 * then read those resolved values to build the movement item and the fiscal coupon line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public class PedidoItemRestauranteMobile : PedidoItemMobile, IPedidoItemMobile, IPedidoItemProdutoServicoEmpresaMobile
    {
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private PedidoItemRestauranteMobile()
        { }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private PedidoItemRestauranteMobile(Estoque estoque, ItemMesaConta item, IEnumerable<ItemMesaConta> itensmesaconta, IEnumerable<PedidoItemRestauranteAdicionalMobile> adicionais, ObjectId tabelaPrecoReferencia, decimal acrescimo, decimal descontoDigitado, decimal descontoCalculado)
        {
            Estoque = estoque;
            Item = item;
            ItensMesaConta = itensmesaconta;
            Adicionais = adicionais;
            // The waiter on the table line becomes the seller. The null guard matters because
            // Build runs on partly filled instances, where Item may not be set yet.
            VendedorReferencia = item?.GarcomReferencia ?? ObjectId.Empty;
            TabelaPrecoReferencia = tabelaPrecoReferencia;
            Acrescimo = acrescimo;
            DescontoDigitado = descontoDigitado;
            DescontoCalculado = descontoCalculado;
        }

        #region Propriedades

        public virtual Estoque Estoque { get; protected set; }

        /// <summary>
        /// Item must be set before this is read. For example, TotalBruto 30 plus TotalAdicionais 5
        /// gives 35; the surcharge and discounts are not included.
        /// </summary>
        public override decimal Total => Item.TotalBruto + Item.TotalAdicionais;

        public virtual decimal Acrescimo { get; protected set; }

        public virtual decimal DescontoDigitado { get; protected set; }

        public virtual decimal DescontoCalculado { get; protected set; }

        #endregion

        #region Factory

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected virtual PedidoItemRestauranteMobile Build()
        {
            // Copies every current property into a new instance. A Com* call therefore leaves both
            // the receiver and the returned object holding the new value.
            return new PedidoItemRestauranteMobile((Estoque)Estoque, (ItemMesaConta)Item, ItensMesaConta,
                Adicionais, TabelaPrecoReferencia, Acrescimo,
                DescontoDigitado, DescontoCalculado);
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public static PedidoItemRestauranteMobile Criar()
        {
            return new PedidoItemRestauranteMobile();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public virtual PedidoItemRestauranteMobile ComEstoque(Estoque estoque)
        {
            // The assignment happens before Build, so Build's copy includes it.
            Estoque = estoque;
            return (PedidoItemRestauranteMobile)Build();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public virtual PedidoItemRestauranteMobile ComItem(ItemMesaConta item)
        {
            Item = item;
            return (PedidoItemRestauranteMobile)Build();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public virtual PedidoItemRestauranteMobile ComItensMesaConta(IEnumerable<ItemMesaConta> itensmesaconta)
        {
            ItensMesaConta = itensmesaconta;
            return Build();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public virtual PedidoItemRestauranteMobile ComAdicionais(IEnumerable<PedidoItemRestauranteAdicionalMobile> adicionais)
        {
            Adicionais = adicionais;
            return Build();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public virtual PedidoItemRestauranteMobile ComTabelaPrecoReferencia(ObjectId tabelaPrecoReferencia)
        {
            TabelaPrecoReferencia = tabelaPrecoReferencia;
            return (PedidoItemRestauranteMobile)Build();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public virtual PedidoItemRestauranteMobile ComDescontoDigitado(decimal desconto)
        {
            DescontoDigitado = desconto;
            return (PedidoItemRestauranteMobile)Build();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public virtual PedidoItemRestauranteMobile ComDescontoCalculado(decimal desconto)
        {
            DescontoCalculado = desconto;
            return (PedidoItemRestauranteMobile)Build();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public virtual PedidoItemRestauranteMobile ComAcrescimo(decimal acrescimo)
        {
            Acrescimo = acrescimo;
            return (PedidoItemRestauranteMobile)Build();
        }

        #endregion

        #region Propriedades

        //Propriedade para salvar os dados do item no banco
        public virtual ItemMesaConta Item { get; protected set; }

        //Propriedade usada apenas para montar as composições, não sendo salva no banco de dados, e não podendo ser utilizado no service
        public virtual IEnumerable<ItemMesaConta> ItensMesaConta { get; protected set; }

        //Propriedade para salvar os dados do item no banco
        public virtual IEnumerable<PedidoItemRestauranteAdicionalMobile> Adicionais { get; protected set; }

        /// <summary>
        /// Read straight from Item, so it fails until ComItem has supplied one.
        /// </summary>
        public virtual ObjectId ProdutoServicoEmpresaReferencia => Item.ProdutoServicoEmpresaReferencia;

        #endregion

        #region Metodos

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public virtual new IPedidoItemMobile PreencherDependencias(PedidoMobile pedidoMobile, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa, IEnumerable<TabelaPreco> tabelasPreco)
        {
            // Picks the table whose Id matches TabelaPrecoReferencia. When none matches,
            // TabelaPreco is null and that null is passed to every add-on.
            TabelaPreco = tabelasPreco.FirstOrDefault(a => a.Id.Equals(TabelaPrecoReferencia));

            // Add-ons resolve their own dependencies with this item's price table, before the
            // item's own product is looked up.
            foreach (var adicional in Adicionais)
            {
                adicional.PreencherDependencias(pedidoMobile, produtosServicosEmpresa, TabelaPreco);
            }

            // FirstOrDefault leaves ProdutoServicoEmpresa null when no product in the list has the
            // referenced Id.
            ProdutoServicoEmpresa = produtosServicosEmpresa.FirstOrDefault(a => a.Id.Equals(ProdutoServicoEmpresaReferencia));

            ProdutoServicoEmpresa.ToDo<ProdutoEmpresa>(produtoEmpresa =>
            {
                // Non-contributor orders use the non-contributor percentage. Otherwise the
                // destination UF comes from the client's main address read as a national address,
                // falling back to the company's UF when the client side yields no UF.
                var percentual =
                    pedidoMobile.TributarComoNaoContribuinte
                        ? produtoEmpresa.TributacaoEstadual.ObterPercentualNaoContribuinte()
                        : produtoEmpresa.TributacaoEstadual.ObterPercentual(pedidoMobile.Cliente.Carteira.EnderecoPrincipal.To<Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoNacional>()?.Municipio?.Uf ?? pedidoMobile.Empresa.Carteira.EnderecoPrincipal.To<Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoNacional>().Municipio.Uf, pedidoMobile.ClienteEstrangeiro, pedidoMobile.Cliente.Classificacao, true);

                // The fiscal operation is taken from the chosen percentage, so the two always stay
                // in step.
                OperacaoFiscal = percentual.OperacaoFiscal;
                Percentual = percentual;
            });
            AtualizarIbsCbsAdicionais(pedidoMobile, this.ProdutoServicoEmpresa);
            return this;
        }

        private void AtualizarIbsCbsAdicionais(PedidoMobile pedidoMobile, ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            // Uses the same non-contributor choice and client-then-company UF fallback as the
            // state tax, but against TributacaoIbsCbs.
            var percentualReformaTributaria =
                pedidoMobile.TributarComoNaoContribuinte
                    ? produtoServicoEmpresa.TributacaoIbsCbs.ObterPercentualNaoContribuinte()
                    : produtoServicoEmpresa.TributacaoIbsCbs.ObterPercentual(
                        pedidoMobile.Cliente.Carteira.EnderecoPrincipal.To<Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoNacional>()?.Municipio
                            ?.Uf
                        ?? pedidoMobile.Empresa.Carteira.EnderecoPrincipal.To<Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoNacional>().Municipio.Uf,
                        pedidoMobile.ClienteEstrangeiro,
                        pedidoMobile.Cliente.Classificacao,
                        true);

            // When no percentage is found, the previous PercentualReformaTributaria value is kept
            // rather than cleared.
            if (percentualReformaTributaria.IsNotNull())
                this.PercentualReformaTributaria = percentualReformaTributaria;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public virtual IItem CriarItem(PedidoMobile pedidoMobile, TipoMovimentacao tipoMovimentacao)
        {
            // An explicitly set Estoque wins. Otherwise the stock is created from the product's
            // stock, with quantity 0 for a base item and Item.Quantidade otherwise; for example, a
            // non-base item with Quantidade 3 gives Criar(3).
            var estoqueReferente = Estoque ?? ProdutoServicoEmpresa.To<ProdutoEmpresa>()?.Estoque.Criar(Item.ItemBase ? 0 : Item.Quantidade);

            // The assembly quantity must be set on the stock before the stock is handed to the
            // builder below.
            CalcularEstoqueMontagem(estoqueReferente, pedidoMobile, tipoMovimentacao);

            // The builder is given values from the table line: unit price, removed components, and
            // the department and table-line ids as strings. DescontoCalculado becomes the
            // proportional discount and Acrescimo becomes the other expenses.
            return CriarItemFactory(pedidoMobile, tipoMovimentacao).SetarEstoque(estoqueReferente).SetarPrecoUnitario(Item.ValorUnitario)
                    .SetarComponentesRemovidos(Item.ComponentesRemovidos)
                    .SetarDepartamentoReferencia(Item.DepartamentoReferencia.ToString())
                    .SetarTabelaPreco(TabelaPreco).SetarDescontoDigitado(DescontoDigitado).SetarDescontoProporcional(DescontoCalculado).SetarOutrasDespesasDigitado(Acrescimo).SetarItemMesaContaReferencia(Item.Id.ToString())
                .Criar();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private void CalcularEstoqueMontagem(Estoque estoque, PedidoMobile pedidoMobile, TipoMovimentacao tipoMovimentacao)
        {
            // Assembly applies only to compositions whose stock IsNormal.
            if (!(ProdutoServicoEmpresa is ComposicaoEmpresa composicaoEmpresa) || !composicaoEmpresa.Estoque.IsNormal) return;

            // The company setting can turn automatic assembly off, in which case the stock is left
            // untouched.
            if (!pedidoMobile.Configuracao.Saida.MontarComposicaoAutomaticamente.Valor) return;

            // Counts what other live lines of the same product on the account have already sold.
            // For example, this line with 2, another with 1 and a cancelled one with 4 give
            // quantidadeVendida 1.
            var quantidadeVendida = ItensMesaConta.Where(a => !a.Id.Equals(Item.Id) && !a.Cancelado && a.ProdutoServicoEmpresaReferencia.Equals(Item.ProdutoServicoEmpresaReferencia)).Sum(x => x.Quantidade);

            try
            {
                // The assembly is looked up for this composition minus the removed components. It
                // is then checked against the already-sold quantity, this line's quantity and the
                // negative-stock permission for the movement type.
                estoque.SetarQuantidadeParaMontarComposicao(pedidoMobile.ProdutoServicoEmpresaRepositoryRead
                    .ObterComposicaoMontagem(composicaoEmpresa.Id.ToString(), Item.ComponentesRemovidos.ToListEmptyWhenNull())
                    .ValidarQuantidadeVendida(quantidadeVendida, Item.Quantidade, pedidoMobile.Configuracao.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(tipoMovimentacao)));
            }
            catch (Exception)
            {
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public override DetDto CriarDetDto(PedidoMobile pedidoMobile, int numeroItem)
        {
            // The base version fills the shared fields; this override replaces only quantity, unit
            // price and tax.
            var detDto = base.CriarDetDto(pedidoMobile, numeroItem);

            // Base items report zero. Otherwise the Estoque quantity is preferred, and
            // Item.Quantidade is used only when Estoque is null.
            detDto.Quantidade = Item.ItemBase ? 0 : Estoque?.Quantidade ?? Item.Quantidade;

            detDto.PrecoUnitario = Item.ItemBase ? 0 : Item.ValorUnitario;

            // Tax is computed from Item.Quantidade, not from the Estoque quantity chosen just
            // above.
            detDto.Imposto = ObterImposto(Item.Quantidade);

            return detDto;
        }
        #endregion
    }
}
