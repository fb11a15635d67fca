/*
 * Models a typed-in product line of an inbound fiscal document, holding its weights, stock
 * movement, tax settings (ICMS percentage, IPI, tax-reform percentage), benefit codes,
 * presumed-credit values, salesperson and additional cost. The Percentual and IPI getters bind the
 * stored tax object to this item on each read, so any calculation through them sees the current
 * line. Efetivar posts the stock movement through a factory only when NaoEfetivar is false.
 * ObterComissaoDevolvidaItem builds the commission adjustment for the item when its salesperson is
 * an individual.
 */
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.CadastroICMS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public class ItemDocumentoFiscalEntradaProdutoDigitado : ItemDocumentoFiscalEntradaDigitado, IItemDocumentoFiscalProduto, IItemDocumentoFiscalEntradaProdutoCustoAdicional
    {
        private IPercentual _percentual;
        private IIPI _ipi;
        private IndicadorEscalaRelevante _indicadorEscalaRelevante;
        private PessoaHistorico vendedor;

        /// <summary>
        /// Joins three texts in a fixed order: the ST observation, then the monofásico observation,
        /// both built from this item, then the text derived from the stock movement.
        /// </summary>
        public virtual string InformacaoAdicionaisProduto => ObservacaoST.ObterObservacaoSt(this) + ObservacaoMonofasico.ObterObservacaoMonofasico(this) + ObterInformacaoAdicionaisProduto(EstoqueMovimentacao);
        public virtual decimal PesoBruto { get; protected set; }
        public virtual decimal PesoLiquido { get; protected set; }
        /// <summary>
        /// Totals scale the unit weight by quantity; for example 3 units at a gross weight of 2.5
        /// give a TotalPesoBruto of 7.5.
        /// </summary>
        public virtual decimal TotalPesoBruto => Quantidade * PesoBruto;
        public virtual decimal TotalPesoLiquido => Quantidade * PesoLiquido;
        public virtual EstoqueMovimentacao EstoqueMovimentacao { get; protected set; }
        public virtual ConversaoQuantidadePreco ConversaoQuantidadePreco { get; protected set; }
        public virtual decimal CustoAdicional { get; protected set; }
        public virtual decimal ValorStIncidirCusto { get; protected set; }
        public virtual decimal ValorPisCofinsStIncidirTotal { get; protected set; }

        /// <summary>
        /// Falls back to default(Tributacao) when either the percentage or its situação tributária
        /// is null.
        /// </summary>
        public override Tributacao Tributacao => Percentual?.SituacaoTributaria?.Tipo ?? default(Tributacao);

        public virtual string NumeroControleFichaConteudoImportacao { get; set; }

        // Códigos de benefício fiscal UF
        public virtual void SetarCodigoBeneficioFiscalUf(string codigoBeneficioFiscalUf)
        {
            this.CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        public virtual void SetarCodigoBeneficioFiscalCreditoPresumido(string codigoBeneficioFiscalCreditoPresumido)
        {
            this.CodigoBeneficioFiscalCreditoPresumido = codigoBeneficioFiscalCreditoPresumido;
        }

        /// <summary>
        /// Reads PercentualIcms only when the percentage converts to IPercentualTributado through
        /// To&lt;&gt;; a missing percentage or a failed conversion yields zero.
        /// </summary>
        public override decimal Aliquota => Percentual?.To<IPercentualTributado>()?.PercentualIcms ?? decimal.Zero;

        public virtual IPercentual Percentual
        {
            get
            {
                // On every read with a value present, SetarItem(this) runs before the object is
                // returned, so the percentage is linked to this item at the moment it is used.
                if (_percentual.IsNull())
                    return null;

                _percentual.SetarItem(this);

                return _percentual;
            }
            protected set { _percentual = value; }
        }

        public virtual IIPI IPI
        {
            get
            {
                // Same pattern as Percentual: null when unset, otherwise the IPI object is bound
                // to this item on each read.
                if (_ipi.IsNull())
                    return null;

                _ipi.SetarItem(this);

                return _ipi;
            }
            protected set { _ipi = value; }
        }
        public virtual string CodigoEspecificadorSubstituicaoTributaria { get; protected set; }
        public virtual void AtualizarCodigoEspecificadorSubstituicaoTributaria(string codigoEspecificadorSubstituicaoTributaria)
        {
            this.CodigoEspecificadorSubstituicaoTributaria = codigoEspecificadorSubstituicaoTributaria.IsEmptyUseNull();
        }
        public virtual bool DescontarValorIcmsDesonerado { get; protected set; }
        public virtual IndicadorEscalaRelevante IndicadorEscalaRelevante
        {
            // Never returns null; an unset indicator reads as IndicadoresEscalaRelevante.Padrao.
            get { return _indicadorEscalaRelevante ?? IndicadoresEscalaRelevante.Padrao; }
            protected set { _indicadorEscalaRelevante = value; }
        }
        public virtual string CnpjFabricante { get; protected set; }
        public virtual string CodigoBeneficioFiscalUf { get; protected set; }
        public virtual string CodigoBeneficioFiscalCreditoPresumido { get; protected set; }
        public virtual decimal PercentualCreditoPresumido { get; protected set; }
        public virtual decimal ValorCreditoPresumido { get; protected set; }
        public virtual string ChaveAcessoDfeReferenciado { get; protected set; }
        public virtual int NumeroItemDfeReferenciado { get; protected set; }

        /// <summary>
        /// Null when ProdutoServico is not a ProdutoHistorico.
        /// </summary>
        public virtual ProdutoHistorico Produto => ProdutoServico as ProdutoHistorico;

        public virtual void AdicionarImposto(decimal valor)
        {
        }

        /// <summary>
        /// True when the fiscal operation does not move stock, or when the movement has no
        /// quantities.
        /// </summary>
        public virtual bool NaoEfetivar => !OperacaoFiscal.MovimentaEstoque || EstoqueMovimentacao.Quantidades.IsNull();

        public virtual bool BloquearAlteracaoOperacaoFiscal { get; protected set; }

        public virtual void Efetivar()
        {
            if (NaoEfetivar)
                return;

            // The factory takes the document's movement from ObterMovimentacao and this item, and
            // the created object performs the posting.
            FluentFactory<EfetivacaoEstoqueMovimentacaoItemDocumentoFiscalFactory>
                .Init()
                .SetarMovimentacao(ObterMovimentacao())
                .SetarItem(this)
                .Criar()
                .Efetivar();
        }

        public virtual FormulaDifal FormulaDifal { get; protected set; }

        public virtual FormulaCreditoPresumido FormulaCreditoPresumido { get; protected set; }

        public virtual void SetarPercentual(Percentual percentual)
        {
            // Writes the backing field directly, so no SetarItem call happens here; binding to the
            // item happens on the next Percentual read.
            this._percentual = percentual;
        }

        public virtual void SetarPercentualReformaTributaria(IPercentualReformaTributaria percentualReformaTributaria)
        {
            this.PercentualReformaTributaria = percentualReformaTributaria;
        }

        public virtual PessoaHistorico Vendedor
        {
            get { return this.vendedor; }
            protected set
            {
                vendedor = value;
                // Keeps VendedorReferencia in step with the salesperson: ObjectId.Empty when
                // cleared, otherwise the person's PessoaReferencia.
                VendedorReferencia = vendedor == null ? ObjectId.Empty : vendedor.PessoaReferencia;
            }
        }

        public virtual ItemComissao ObterComissaoDevolvidaItem()
        {
            // Only an individual (FisicaHistorico) salesperson produces a commission; any other
            // salesperson or none returns null.
            if (Vendedor is FisicaHistorico vendedorFisica)
            {
                var percentualComissao = ((ProdutoServicoHistorico)ProdutoServico).PercentualComissao;

                // A zero or negative commission percentage on the product means nothing is
                // returned.
                if (percentualComissao <= 0)
                    return null;

                var baseCalculoComissao = ObterBaseCalculoComissao(vendedorFisica.Vendedor);

                // The commission uses the base from ObterBaseCalculoComissao, the product's
                // percentage, the salesperson's commission type, and an abatement flag set to
                // true.
                return ItemComissao.Criar().ComBaseCalculo(baseCalculoComissao).ComPercentual(percentualComissao).ComColaborador(vendedorFisica).ComTipoComissao(vendedorFisica.Vendedor.Comissao).ComAbatimentoComissao(true).Build();
            }

            return null;
        }

        public virtual void SetarCustoAdicional(decimal custoAdicional)
        {
            this.CustoAdicional = custoAdicional;
        }
    }
}
