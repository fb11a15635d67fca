/*
 * Represents one product line on an outgoing auxiliary document. It extends the shared product
 * item with the seller, price table, special condition, discount limit, department and the output
 * conversion factor used. Pricing, tax and totals come from the base constructor. On top of those
 * totals this type derives the highest discount the line accepts and builds the seller's
 * commission entry. The seller setter keeps the base item's seller reference in step with the
 * seller object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public class ItemDocumentoAuxiliarSaidaProduto : ItemDocumentoAuxiliarProduto, IItemSaidaProduto
    {
        #region .: Fields :.

        /// <summary>
        /// Backing field for Vendedor, so that every assignment also refreshes VendedorReferencia.
        /// </summary>
        private PessoaHistorico _vendedor;

        #endregion

        #region .: Constructors :.

        public ItemDocumentoAuxiliarSaidaProduto(Estoque estoque, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario,
                                                 decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional,
                                                 decimal frete, decimal seguro, DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServico,
                                                 ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, PessoaHistorico empresa, PessoaHistorico destinatario, 
                                                 PessoaHistorico vendedor, TabelaPreco tabelaPreco, bool cancelado, string observacaoDigitada,
                                                 OperacaoFiscal operacaoFiscal,  IIPI ipi, IPercentual percentual, IEnumerable<Autorizacao> autorizacoes,
                                                 IPISCOFINS pis, IPISCOFINS cofins, string codigoEspecificadorSubstituicaoTributaria, ICondicaoEspecial condicaoEspecial, 
                                                 decimal limiteDesconto, string numeroPedidoCompra, string numeroItemPedidoCompra, decimal pesoBruto, decimal pesoLiquido, 
                                                 bool descontarValorIcmsDesonerado, ObjectId departamentoReferencia, FormulaDifal formulaDifal, FormulaCreditoPresumido formulaCreditoPresumido,
                                                 bool canceladoPorDevolucao, IPercentualReformaTributaria percentualReformaTributaria, Segmentacao segmentacao, FatorConversaoSaida fatorConversaoSaidaUtilizado = null)
            : base(estoque, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, 
                   outrasDespesasProporcional, frete, seguro, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, empresa, 
                   destinatario, observacaoDigitada, cancelado, operacaoFiscal, percentual, autorizacoes, pis, cofins, codigoEspecificadorSubstituicaoTributaria, 
                   numeroPedidoCompra, numeroItemPedidoCompra, pesoBruto, pesoLiquido, descontarValorIcmsDesonerado, formulaDifal, formulaCreditoPresumido, 
                   canceladoPorDevolucao, percentualReformaTributaria, segmentacao)
        {
            // Runs after the base constructor has set up totals and taxes. It rejects any seller
            // that is neither null nor a FisicaHistorico. ObterComissaoItem relies on this,
            // because it only builds a commission for a FisicaHistorico seller.
            AssertionConcern.AssertArgumentTrue(HelperObject.IsNull(vendedor) || vendedor is FisicaHistorico, string.Format(Messages.exception_Invalido, "vendedor", GetType().Name));

            IPI = ipi;
            // Goes through the property setter rather than the field, so VendedorReferencia is
            // filled in here too.
            Vendedor = vendedor;
            TabelaPreco = tabelaPreco;
            CondicaoEspecial = condicaoEspecial;
            LimiteDesconto = limiteDesconto;
            DepartamentoReferencia = departamentoReferencia;
            // Stays null when the caller passes no conversion factor, since the parameter defaults
            // to null.
            FatorConversaoSaidaUtilizado = fatorConversaoSaidaUtilizado;
        }

        #endregion

        #region .: Properties (Mapeadas) :.

        public virtual TabelaPreco TabelaPreco { get; protected set; }
        public virtual IEnumerable<ComponenteBase> ComponentesRemovidos { get; protected set; }
        public virtual ICondicaoEspecial CondicaoEspecial { get; protected set; }
        public virtual decimal LimiteDesconto { get; protected set; }
        public virtual ObjectId DepartamentoReferencia { get; protected set; }

        public virtual FatorConversaoSaida FatorConversaoSaidaUtilizado { get; protected set; }

        /// <summary>
        /// Assigning null clears VendedorReferencia to ObjectId.Empty. A seller's PessoaReferencia
        /// is copied into it, so the id and the object cannot drift apart.
        /// </summary>
        public virtual PessoaHistorico Vendedor 
        { 
            get
            {
                return _vendedor;
            }
            protected set
            {
                _vendedor = value;

                VendedorReferencia = _vendedor != null ? _vendedor.PessoaReferencia : ObjectId.Empty;
            }
        }

        #endregion

        #region .: Methods :.

        /// <summary>
        /// Picks which total the commission percentage is applied to, using the collaborator's
        /// BaseCalculoComissao: gross total, total, or net total.
        /// </summary>
        protected virtual decimal ObterBaseCalculoComissao(ColaboradorHistorico pessoaHistorico)
        {
            switch (pessoaHistorico.BaseCalculoComissao)
            {
                case BaseCalculoComissao.TotalBruto:
                    return TotalBruto;
                case BaseCalculoComissao.Total:
                    return Total;
                case BaseCalculoComissao.ValorLiquido:
                    return TotalLiquido;

                default:
                    // Any BaseCalculoComissao value without a case here throws, and that also
                    // aborts ObterComissaoItem.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns the largest discount amount allowed on this line. A LimiteDesconto of zero, or
        /// an authorization carrying the right to sell above the discount limit, lifts the cap to
        /// one cent below the gross total. Otherwise the limit is a percentage of the gross total.
        /// Example: TotalBruto 200.00 with LimiteDesconto 10 gives 20.00; with LimiteDesconto 0 it
        /// gives 199.99.
        /// </summary>
        public override decimal ValorLimiteDesconto
        {
            get { return (LimiteDesconto == 0 || Autorizacoes.Any(x => x.Direito.Valor == Direitos.bPermitirVenderAcimaDoLimiteDeDesconto)) ? TotalBruto - 0.01M : (TotalBruto * LimiteDesconto) / 100.00M; }
        }

        /// <summary>
        /// Returns null rather than an empty commission in each of three cases: the seller is not a
        /// FisicaHistorico (including no seller), the product's commission percentage is zero or
        /// negative, or the chosen base comes to zero. Callers must handle null.
        /// </summary>
        public virtual ItemComissao ObterComissaoItem()
        {
            var fisicaHistorico = Vendedor as FisicaHistorico;

            if (HelperObject.IsNull(fisicaHistorico))
                return null;

            var percentualComissao = ProdutoServico.PercentualComissao;

            if (percentualComissao <= 0)
                return null;

            // The base and the commission type come from the seller's collaborator record
            // (fisicaHistorico.Vendedor), while the percentage comes from the product.
            var valorComissao = ObterBaseCalculoComissao(fisicaHistorico.Vendedor);

            if (valorComissao == 0)
                return null;

            // Creates the commission with the discount-off-commission flag set to false, so this
            // line's commission is never reduced.
            return ItemComissao.Criar()
                .ComBaseCalculo(valorComissao)
                .ComPercentual(percentualComissao)
                .ComColaborador(fisicaHistorico)
                .ComTipoComissao(fisicaHistorico.Vendedor.Comissao)
                .ComAbatimentoComissao(false)
                .Build();
        }

        #endregion

        #region .: Constructors (Ef) :.

        /// <summary>
        /// Parameterless constructor that Entity Framework uses to materialize instances. It skips
        /// the seller assertion and leaves every property unset.
        /// </summary>
        public ItemDocumentoAuxiliarSaidaProduto() { }

        #endregion
    }
}
