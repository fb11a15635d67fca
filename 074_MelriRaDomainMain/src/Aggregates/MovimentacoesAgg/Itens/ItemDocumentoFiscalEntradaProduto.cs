/*
 * Models a product line of an incoming fiscal document. Quantity comes from the attached stock
 * movement and unit price from a quantity/price conversion, each rounded to the item's configured
 * decimals, while the gross total is taken from the unrounded conversion values. The tax objects
 * (IPI, percentual and the tax-reform percentual) get a back-reference to this item through
 * SetarItem, either on each property read or while taxes are summed. Efetivar posts the stock
 * movement through a factory unless the fiscal operation does not move stock.
 * ObterComissaoDevolvidaItem builds a commission deduction for the line's seller.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    using System;
    using MongoDB.Bson;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
    using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;

    public class ItemDocumentoFiscalEntradaProduto : ItemDocumentoFiscalEntrada
        , IItemDocumentoFiscalProduto
        , IItemEntradaProduto
        , IItemComissaoDevolvida
        , IItemDocumentoFiscalEntradaProdutoCustoAdicional
    {
        #region Propriedades / Atributos

        
        /// <summary>
        /// Tax helpers are read directly by SomarImpostos, so they can be bound to the item without
        /// going through the property getters.
        /// </summary>
        private IIPI _ipi;
        private IPercentual _percentual;
        private IndicadorEscalaRelevante _indicadorEscalaRelevante;



        /// <summary>
        /// Joins, in this order, the substitution-tax note, the single-phase note and the base
        /// class's notes for the stock movement.
        /// </summary>
        public virtual string InformacaoAdicionaisProduto => ObservacaoST.ObterObservacaoSt(this) + ObservacaoMonofasico.ObterObservacaoMonofasico(this) + base.ObterInformacaoAdicionaisProduto(this.EstoqueMovimentacao);



        private EstoqueMovimentacao _estoqueMovimentacao;
        public virtual EstoqueMovimentacao EstoqueMovimentacao { get => _estoqueMovimentacao; protected set => _estoqueMovimentacao = value; }

        private decimal _pesoBruto;
        public virtual decimal PesoBruto { get => _pesoBruto; protected set => _pesoBruto = value; }

        private decimal _pesoLiquido;
        public virtual decimal PesoLiquido { get => _pesoLiquido; protected set => _pesoLiquido = value; }

        /// <summary>
        /// Uses the rounded Quantidade, e.g. quantity 3 with PesoBruto 2.5 gives 7.5.
        /// </summary>
        public virtual decimal TotalPesoBruto => this.Quantidade * this.PesoBruto;

        public virtual decimal TotalPesoLiquido => this.Quantidade * this.PesoLiquido;

        /// <summary>
        /// Rounded to DecimaisQuantidade, so every total built on Quantidade uses the rounded
        /// figure rather than the raw stock quantity.
        /// </summary>
        public override decimal Quantidade => this.EstoqueMovimentacao.Quantidade.Arredondar(this.DecimaisQuantidade);

        /// <summary>
        /// Rounded to DecimaisPrecoUnitario; TotalBruto does not use this rounded value.
        /// </summary>
        public override decimal PrecoUnitario => this.ConversaoQuantidadePreco.PrecoUnitario.Arredondar(this.DecimaisPrecoUnitario);

        private ConversaoQuantidadePreco _conversaoQuantidadePreco;
        public virtual ConversaoQuantidadePreco ConversaoQuantidadePreco { get => _conversaoQuantidadePreco; protected set => _conversaoQuantidadePreco = value; }

        
        private string _numeroControleFichaConteudoImportacao;
        public virtual string NumeroControleFichaConteudoImportacao { get => _numeroControleFichaConteudoImportacao; set => _numeroControleFichaConteudoImportacao = value; }

        private decimal _custoAdicional;
        public virtual decimal CustoAdicional { get => _custoAdicional; protected set => _custoAdicional = value; }

        private decimal _valorStIncidirCusto;
        public virtual decimal ValorStIncidirCusto { get => _valorStIncidirCusto; protected set => _valorStIncidirCusto = value; }

        private decimal _valorPisCofinsStIncidirTotal;
        public virtual decimal ValorPisCofinsStIncidirTotal { get => _valorPisCofinsStIncidirTotal; protected set => _valorPisCofinsStIncidirTotal = value; }

        /// <summary>
        /// Multiplies the unrounded conversion price and quantity and rounds only the product to
        /// two places, e.g. 1.005 × 3 = 3.015 before rounding, so it can differ from Quantidade ×
        /// PrecoUnitario.
        /// </summary>
        public override decimal TotalBruto => (this.ConversaoQuantidadePreco.PrecoUnitario * this.ConversaoQuantidadePreco.Quantidade).ArredondarParaDuasCasasDecimais();



        private string _codigoEspecificadorSubstituicaoTributaria;
        public virtual string CodigoEspecificadorSubstituicaoTributaria { get => _codigoEspecificadorSubstituicaoTributaria; protected set => _codigoEspecificadorSubstituicaoTributaria = value; }

        /// <summary>
        /// Unlike the other setters, the value passes through HelperString.IsEmptyUseNull before it
        /// is stored.
        /// </summary>
        public virtual void AtualizarCodigoEspecificadorSubstituicaoTributaria(string codigoEspecificadorSubstituicaoTributaria) => this.CodigoEspecificadorSubstituicaoTributaria = HelperString.IsEmptyUseNull(codigoEspecificadorSubstituicaoTributaria);



        private bool _descontarValorIcmsDesonerado;
        public virtual bool DescontarValorIcmsDesonerado { get => _descontarValorIcmsDesonerado; protected set => _descontarValorIcmsDesonerado = value; }




        /// <summary>
        /// When no indicator was set, the getter returns IndicadoresEscalaRelevante.Padrao, so
        /// readers never see null.
        /// </summary>
        public virtual IndicadorEscalaRelevante IndicadorEscalaRelevante { get => _indicadorEscalaRelevante ?? IndicadoresEscalaRelevante.Padrao; protected set => _indicadorEscalaRelevante = value; }





        private string _cnpjFabricante;
        public virtual string CnpjFabricante { get => _cnpjFabricante; protected set => _cnpjFabricante = value; }


        private string _codigoBeneficioFiscalUf;
        public virtual string CodigoBeneficioFiscalUf { get => _codigoBeneficioFiscalUf; protected set => _codigoBeneficioFiscalUf = value; }



        private string _codigoBeneficioFiscalCreditoPresumido;
        public virtual string CodigoBeneficioFiscalCreditoPresumido { get => _codigoBeneficioFiscalCreditoPresumido; protected set => _codigoBeneficioFiscalCreditoPresumido = value; }

        private decimal _percentualCreditoPresumido;
        public virtual decimal PercentualCreditoPresumido { get => _percentualCreditoPresumido; protected set => _percentualCreditoPresumido = value; }

        private string _chaveAcessoDfeReferenciado;
        public virtual string ChaveAcessoDfeReferenciado { get => _chaveAcessoDfeReferenciado; protected set => _chaveAcessoDfeReferenciado = value; }

        private int _numeroItemDfeReferenciado;
        public virtual int NumeroItemDfeReferenciado { get => _numeroItemDfeReferenciado; protected set => _numeroItemDfeReferenciado = value; }


        private decimal _valorCreditoPresumido;
        public virtual decimal ValorCreditoPresumido { get => _valorCreditoPresumido; protected set => _valorCreditoPresumido = value; }
        #endregion.



        #region Proprieades virtuais para mapeamento.



        /// <summary>
        /// Reads through the Percentual getter, which binds this item to the percentual before
        /// SituacaoTributaria is read.
        /// </summary>
        public override Tributacao Tributacao => this.Percentual.SituacaoTributaria.Tipo;



        public override decimal Aliquota
        {
            get
            {
                // HelperObject.To yields null when the percentual is not a taxed kind, and the
                // getter then reports a zero rate.
                var percentualTributado = HelperObject.To<IPercentualTributado>(this.Percentual);

                if (percentualTributado == null)
                    return decimal.Zero;

                // Requires every IPercentualTributado here to also implement IPercentualIcms, or
                // the cast throws.
                return ((IPercentualIcms)percentualTributado).PercentualIcms;
            }
        }

        /// <summary>
        /// Each read calls SetarItem so the percentual computes against this item; the setter
        /// stores it without binding.
        /// </summary>
        public virtual IPercentual Percentual { get { this._percentual.SetarItem(this); return _percentual; } protected set => this._percentual = value; }

        public virtual IIPI IPI { get { this._ipi.SetarItem(this); return _ipi; } protected set => this._ipi = value; }

        /// <summary>
        /// Existing tax values are zeroed first so repeated calls do not add onto earlier results.
        /// IPI is bound without a null check, so it must be set; the two percentuals are bound only
        /// when present. The base class then does the summing.
        /// </summary>
        protected override decimal SomarImpostos()
        {
            this.ZerarValoresImpostos();
            this._ipi.SetarItem(this);
            this._percentual?.SetarItem(this);
            _percentualReformaTributaria?.SetarItem(this);

            return base.SomarImpostos();
        }

        /// <summary>
        /// Reform-tax values are zeroed first, then PIS and COFINS add their reform entries only
        /// when they exist, and the percentual is bound before the base sum runs.
        /// </summary>
        protected override decimal SomarImpostosReformaTributaria()
        {
            this.ZerarValoresImpostosReformaTributaria();
            this._pis.ReturnIfNotNull(pis => pis.AdicionarImpostoReformaTributaria(Infrastructure.Crosscutting.Enum.TipoImpostoReformaTributaria.PIS, this));
            this._cofins.ReturnIfNotNull(cofins => cofins.AdicionarImpostoReformaTributaria(Infrastructure.Crosscutting.Enum.TipoImpostoReformaTributaria.COFINS, this));
            this._percentual?.SetarItem(this);

            return base.SomarImpostosReformaTributaria();
        }



        /// <summary>
        /// Null when the line's ProdutoServico is not a ProdutoHistorico.
        /// </summary>
        public virtual ProdutoHistorico Produto => this.ProdutoServico as ProdutoHistorico;

        /// <summary>
        /// The setter keeps VendedorReferencia in step with the seller and stores ObjectId.Empty
        /// when the seller is null.
        /// </summary>
        public virtual PessoaHistorico Vendedor { get => _vendedor; protected set { _vendedor = value; this.VendedorReferencia = _vendedor?.PessoaReferencia ?? ObjectId.Empty; } }
        private PessoaHistorico _vendedor;

        /// <summary>
        /// Método está vazio pois ao existi saídas relacionadas ao item, deve 
        /// obter nessa saída a quantidade a devolver no lugar de salvar essa quantidade no item.
        /// </summary>
        public virtual void SetarQuantidadeDevolvida(Estoque estoque)
        {
        }

        /// <summary>
        /// Stored exactly as given, without the empty-to-null handling used for the
        /// substitution-tax code.
        /// </summary>
        public virtual void SetarCodigoBeneficioFiscalUf(string codigoBeneficioFiscalUf) => this.CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        public virtual void SetarCodigoBeneficioFiscalCreditoPresumido(string codigoBeneficioFiscalCreditoPresumido) => this.CodigoBeneficioFiscalCreditoPresumido = codigoBeneficioFiscalCreditoPresumido;




        /// <summary>
        /// Returns null when the seller is not a FisicaHistorico or the product's commission
        /// percentage is zero or negative. Otherwise it builds an ItemComissao from the product
        /// percentage, a base from ObterBaseCalculoComissao for the seller, and the seller's
        /// commission type, flagged as a deduction.
        /// </summary>
        public virtual ItemComissao ObterComissaoDevolvidaItem()
        {
            var vendedorItem = (this.Vendedor as FisicaHistorico);

            if (vendedorItem == null)
                return null;

            var percentualComissaoProduto = this.ProdutoServico.PercentualComissao;

            if (percentualComissaoProduto <= decimal.Zero)
                return null;

            var baseCalculo = this.ObterBaseCalculoComissao(vendedorItem.Vendedor);

            return ItemComissao.Criar()
                                .ComBaseCalculo(baseCalculo)
                                .ComPercentual(percentualComissaoProduto)
                                .ComColaborador(vendedorItem)
                                .ComTipoComissao(vendedorItem.Vendedor.Comissao)
                                .ComAbatimentoComissao(true)
                                .Build();
        }
        #endregion.



        #region Métodos de operações no estoque;



        /// <summary>
        /// True when the fiscal operation does not move stock or the movement has no quantities;
        /// the cast requires OperacaoFiscal to be the concrete OperacaoFiscal type.
        /// </summary>
        public virtual bool NaoEfetivar => !((OperacaoFiscal)this.OperacaoFiscal).MovimentaEstoque || HelperObject.IsNull(this.EstoqueMovimentacao.Quantidades);

        public virtual bool BloquearAlteracaoOperacaoFiscal { get => _bloquearAlteracaoOperacaoFiscal; protected set => _bloquearAlteracaoOperacaoFiscal = value; }

        private bool _bloquearAlteracaoOperacaoFiscal;

        /// <summary>
        /// Hands the movement from ObterMovimentacao and this item to the stock-posting factory;
        /// nothing happens when NaoEfetivar is true.
        /// </summary>
        public virtual void Efetivar()
        {
            if (this.NaoEfetivar)
                return;

            Infrastructure.Crosscutting.FluentFactory<EfetivacaoEstoqueMovimentacaoItemDocumentoFiscalFactory>.Init()
                        .SetarMovimentacao(this.ObterMovimentacao())
                        .SetarItem(this)
                        .Criar()
                        .Efetivar();
        }
        #endregion.



        #region Propriedades referente a difal .

        
        private FormulaDifal _formulaDifal;

        /// <summary>
        /// Difal formula for the line.
        /// </summary>
        public virtual FormulaDifal FormulaDifal { get => _formulaDifal; protected set => _formulaDifal = value; }



        private FormulaCreditoPresumido _formulaCreditoPresumido;

        /// <summary>
        /// Presumed-credit formula for the line.
        /// </summary>
        public virtual FormulaCreditoPresumido FormulaCreditoPresumido { get => _formulaCreditoPresumido; protected set => _formulaCreditoPresumido = value; }

        #endregion.


        #region Setar propriedades virtuais do produto de entrada.

        /// <summary>
        /// Assigns the backing field directly without binding; binding happens when Percentual is
        /// read or taxes are summed.
        /// </summary>
        public virtual void SetarPercentual(Percentual percentual) => _percentual = percentual;

        /// <summary>
        /// Sets the tax-reform percentual that SomarImpostos binds to the item when it is present.
        /// </summary>
        public virtual void SetarPercentualReformaTributaria(MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces.IPercentualReformaTributaria percentualReformaTributaria) => _percentualReformaTributaria = percentualReformaTributaria;
        
        

        /// <summary>
        /// CustoAdicional can only be changed from outside through this method.
        /// </summary>
        public virtual void SetarCustoAdicional(decimal custoAdicional) => this.CustoAdicional = custoAdicional;
        #endregion.



        #region Construtor
        public ItemDocumentoFiscalEntradaProduto()
        {
            // Starts with an empty EstoqueMovimentacao so Quantidade, NaoEfetivar and
            // InformacaoAdicionaisProduto do not dereference null on a new item.
            this.EstoqueMovimentacao = new EstoqueMovimentacao();
        }
        #endregion.

    }
}
