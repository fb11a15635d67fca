/*
 * Represents one product line on an outgoing fiscal document. It holds the line's weights, stock
 * movement, salesperson and tax rule objects, and derives from them tax bases, gross total,
 * discount ceiling, presumed credit and commission. The IPI and ICMS percentual objects are kept
 * in private fields. The IPI and Percentual getters, and both tax-summing overrides, hand this
 * item to those objects before use, so reading them binds them to the item's current values.
 * SomarImpostos zeroes the totals and rebinds IPI and percentual before the base class sums.
 * Efetivar posts the stock movement through a factory unless NaoEfetivar holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MelriRa.Infrastructure.Crosscutting.Right;
using MongoDB.Bson;
using System.Numerics;
using MelriRa.Infrastructure.Crosscutting.Enum;

using PessoaHistorico = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Message.DynamicParameter;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Utils;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Infrastructure.Data.Core.Contexts;
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public class ItemDocumentoFiscalSaidaProduto : ItemDocumentoFiscalSaida, IItemDocumentoFiscalProduto, IItemDocumentoFiscal, IItemDocumentoAuxiliar, IItem, IItemDocumentoAuxiliarProduto, IItemProduto, IItemComissao, IItemSaidaProduto, IItemDocumentoAuxiliarSaida, IItemSaidaDepartamento
    {
        /// <summary>
        /// Set through the protected setters or SetarPercentual. They are only handed this item
        /// when read through IPI, Percentual, ValorIpi or the tax-summing overrides, so a value
        /// assigned here is unbound until then.
        /// </summary>
        IIPI _ipi;
        IPercentual _percentual;
        PessoaHistorico _vendedor;
        IndicadorEscalaRelevante _indicadorEscalaRelevante;

        public virtual string InformacaoAdicionaisProduto
        {
            get
            {
                // Concatenates three parts in this order: the ST observation, the monophasic
                // observation, then the text built by the ItemDocumentoAuxiliar method from
                // EstoqueMovimentacao.
                return ObservacaoST.ObterObservacaoSt(this)
                       + ObservacaoMonofasico.ObterObservacaoMonofasico(this)
                       + (this as ItemDocumentoAuxiliar).ObterInformacaoAdicionaisProduto(EstoqueMovimentacao);
            }
        }

        public virtual PessoaHistorico Vendedor
        {
            get
            {
                return _vendedor;
            }

            protected set
            {
                // Keeps VendedorReferencia in step with the salesperson: a null value stores
                // ObjectId.Empty, otherwise the person's PessoaReferencia.
                _vendedor = value;
                this.VendedorReferencia = _vendedor == null ? ObjectId.Empty : _vendedor.PessoaReferencia;
            }
        }

        public virtual bool DescontarValorIcmsDesonerado
        {
            get;
            protected set;
        }

        public virtual EstoqueMovimentacao EstoqueMovimentacao
        {
            get; protected set;
        }
        public virtual IEnumerable<ComponenteBase> ComponentesRemovidos { get; protected set; }

        public virtual decimal PesoBruto
        {
            get;
            protected set;
        }

        public virtual decimal PesoLiquido
        {
            get;
            protected set;
        }

        public virtual decimal TotalPesoBruto
        {
            get
            {
                // Per-unit weight times Quantidade. For example, 3 units of 1.25 give 3.75.
                return Quantidade * PesoBruto;
            }
        }

        public virtual decimal TotalPesoLiquido
        {
            get
            {
                return Quantidade * PesoLiquido;
            }
        }

        public override Infrastructure.Crosscutting.Enum.Tributacao Tributacao
        {
            // Reads through the Percentual getter, which calls SetarItem on the stored percentual,
            // so a percentual must be assigned before this is read.
            get { return this.Percentual.SituacaoTributaria.Tipo; }
        }

        public override decimal Aliquota
        {
            get
            {
                // ICMS rate comes only from a percentual that is an IPercentualTributado. Any
                // other percentual gives zero.
                var percentualTributado = HelperObject.To<IPercentualTributado>(Percentual);
                return percentualTributado == null ? decimal.Zero : percentualTributado.PercentualIcms;
            }
        }

        public virtual string IdPromocaoScanntech
        {
            get; protected set;
        }

        public virtual ObjectId ItemMesaContaReferencia
        {
            get; protected set;
        }

        public virtual string CodigoBeneficioFiscalCreditoPresumido
        {
            get; protected set;
        }

        public virtual decimal PercentualCreditoPresumido
        {
            get; protected set;
        }

        public virtual string ChaveAcessoDfeReferenciado
        {
            get; protected set;
        }

        public virtual int NumeroItemDfeReferenciado
        {
            get; protected set;
        }

        public virtual string NumeroControleFichaConteudoImportacao
        {
            get; set;
        }

        public virtual void SetarCodigoBeneficioFiscalUf(string codigoBeneficioFiscalUf)
        {
            this.CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        public virtual void SetarCodigoBeneficioFiscalCreditoPresumido(string codigoBeneficioFiscalCreditoPresumido)
        {
            this.CodigoBeneficioFiscalCreditoPresumido = codigoBeneficioFiscalCreditoPresumido;
        }


        public virtual void SetarQuantidadeDevolvida(Estoque estoque)
        {
        }

        public virtual FatorConversaoSaida FatorConversaoSaidaUtilizado { get; set; }

        public override decimal ValorParaCalculoBaseImposto
        {
            get
            {
                var valorDesconto = decimal.Zero;

                // IPI is added to the tax base in two cases. The first is a quote or sales order
                // to an end consumer. The second is a service invoice.
                if (((this.TipoMovimentacao == TipoMovimentacao.Orcamento ||
                      this.TipoMovimentacao == TipoMovimentacao.PedidoVenda) &&
                     this.IndicadorOperacaoConsumidorFinal != null &&
                     HelperObject.Is<Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal.ConsumidorFinal>(this.IndicadorOperacaoConsumidorFinal)) ||
                    this.TipoMovimentacao == TipoMovimentacao.NotaFiscalServico)
                {
                    // The addition is skipped when the nature of operation's base type is
                    // TotalBruto. A null nature still adds it. For example, a base of 100 with IPI
                    // of 10 yields 110; with a TotalBruto nature it stays 100.
                    if (this.NaturezaOperacao == null || this.NaturezaOperacao.TipoBaseNaturezaOperacao != Infrastructure.Crosscutting.Model.NaturezasOperacao.TipoBaseNaturezaOperacao.TotalBruto)
                    {
                        valorDesconto = this.ValorIpi;
                    }
                }

                return base.ValorParaCalculoBaseImposto + valorDesconto;
            }
        }
        public override decimal ValorParaCalculoBaseImpostoSt
        {
            get
            {
                // The ST base includes IPI in every movement type, unlike the ordinary base above.
                return base.ValorParaCalculoBaseImpostoSt + ValorIpi;
            }
        }

        protected virtual decimal ValorIpi
        {
            get
            {
                // Binds the IPI object through SetarItemSemAdicionarImposto rather than SetarItem,
                // then reads its amount through IValor. An IPI that is not an IValor counts as
                // zero.
                _ipi.SetarItemSemAdicionarImposto(this);
                var ipiValor = HelperObject.To<IValor>(_ipi);
                return ipiValor == null ? decimal.Zero : ipiValor.Valor;          
            }
        }

        public virtual IIPI IPI
        {
            get
            {
                (_ipi as IIPI).SetarItem(this);
                return _ipi;
            }

            protected set
            {
                _ipi = value;
            }
        }

        public virtual IPercentual Percentual
        {
            get
            {
                (_percentual as IPercentual).SetarItem(this);
                return _percentual;
            }

            protected set
            {
                _percentual = value;
            }
        }

        public virtual string CodigoEspecificadorSubstituicaoTributaria
        {
            get;
            protected set;
        }

        public virtual void AtualizarCodigoEspecificadorSubstituicaoTributaria(string codigoEspecificadorSubstituicaoTributaria)
        {
            // The code passes through IsEmptyUseNull before it is stored.
            this.CodigoEspecificadorSubstituicaoTributaria = codigoEspecificadorSubstituicaoTributaria.IsEmptyUseNull();
        }
       
        public virtual IndicadorEscalaRelevante IndicadorEscalaRelevante
        {
            get
            {
                // A null stored indicator falls back to IndicadoresEscalaRelevante.Padrao, so this
                // getter does not return null.
                return _indicadorEscalaRelevante ?? IndicadoresEscalaRelevante.Padrao;
            }

            protected set
            {
                _indicadorEscalaRelevante = value;
            }
        }

        public virtual string CnpjFabricante
        {
            get;
            protected set;
        }

        public virtual string CodigoBeneficioFiscalUf
        {
            get;
            protected set;
        }

        protected override decimal SomarImpostos()
        {
            // Zeroing first keeps a repeated call from adding onto totals from a previous sum.
            this.ZerarValoresImpostos();

            (_ipi as IIPI).SetarItem(this);

            // IPI is bound unconditionally, but the percentual only when one is assigned. Both are
            // bound before base.SomarImpostos adds the taxes up.
            IPercentual percentual = _percentual;
            if (percentual != null)
            {
                percentual.SetarItem(this);
            }

            return base.SomarImpostos();

        }

        public virtual ProdutoHistorico Produto
        {
            get
            {
                // Null when the product or service is not a ProdutoHistorico.
                return ProdutoServico as ProdutoHistorico;
            }
        }

        public virtual bool NaoEfetivar
        {
            get
            {
                // Stock posting is skipped in four cases: the fiscal operation does not move
                // stock; the movement has no quantities; the item is cancelled; or a fuel item's
                // product is not GLP. The conditions are tested in that order.
                return !OperacaoFiscal.MovimentaEstoque ||
                    this.EstoqueMovimentacao.Quantidades.IsNull() || Cancelado ||
                    (this is IItemSaidaCombustivel &&
                     this.Produto.IsNot<GlpHistorico>());
            }
        }

        public virtual bool BloquearAlteracaoOperacaoFiscal { get; protected set; }

        public virtual void Efetivar()
        {
            // Returns quietly when posting is not due, so calling Efetivar for such items has no
            // effect.
            if (NaoEfetivar) return;

            // The factory receives the movement from ObterMovimentacao and this item, builds the
            // posting object, then runs its Efetivar.
            Infrastructure.Crosscutting.FluentFactory<EfetivacaoEstoqueMovimentacaoItemDocumentoFiscalFactory>.Init()
                .SetarMovimentacao(ObterMovimentacao())
                .SetarItem(this)
                .Criar()
                .Efetivar();
        }

        public virtual MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes.ItemComissao ObterComissaoItem()
        {
            // A commission is built only when three things hold: the salesperson is a
            // FisicaHistorico, the product's commission percent is positive, and the commission
            // base for that seller is nonzero. Otherwise the method returns null. The commission
            // type comes from the seller's own settings, and no abatement is applied.
            var colaborador = this.Vendedor as FisicaHistorico;
            if (colaborador.IsNull()) return null;

            var percentual = ProdutoServico.PercentualComissao;
            if (percentual <= 0) return null;

            var baseCalcular = this.ObterBaseCalculoComissao(colaborador.Vendedor);
            if (baseCalcular == 0) return null;

            return (MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes.ItemComissao)MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes.ItemComissao
                                 .Criar()
                                 .ComBaseCalculo(baseCalcular)
                                 .ComPercentual(percentual)
                                 .ComColaborador(colaborador)
                                 .ComTipoComissao(colaborador.Vendedor.Comissao)
                                 .ComAbatimentoComissao(false)
                                 .Build();
        }

        public virtual ICondicaoEspecial CondicaoEspecial
        {
            get; protected set;
        }

        public virtual decimal LimiteDesconto
        {
            get; protected set;
        }

        public override decimal ValorLimiteDesconto
        {
            get
            {
                // A zero LimiteDesconto means no configured limit.
                if (this.LimiteDesconto != decimal.Zero)
                {
                    // A user right bPermitirVenderAcimaDoLimiteDeDesconto in the item's
                    // authorizations lifts the percentage limit.
                    var autorizacaoUsuario = this.Autorizacoes.Any(x => x.Direito.Valor == Direitos.bPermitirVenderAcimaDoLimiteDeDesconto);
                    if (!autorizacaoUsuario)
                    {
                        // The ceiling is a percentage of the gross total. For example, TotalBruto
                        // 250 with LimiteDesconto 10 gives 25.
                        return (this.TotalBruto * this.LimiteDesconto) / 100;
                    }
                }

                // Without an applicable limit, the discount may reach everything but one cent. For
                // example, TotalBruto 250 gives 249.99, so the line cannot be discounted to zero.
                return this.TotalBruto - new decimal(0.01);
            }
        }

        public override decimal TotalBruto
        {
            get
            {
                // Sales and delivery sales truncate the line total to two decimals regardless of
                // the product setting.
                if (this.TipoMovimentacao == TipoMovimentacao.VendaEntrega || this.TipoMovimentacao == TipoMovimentacao.Venda)
                {
                    return HelperDecimal.TruncarDuasCasasDecimais(this.PrecoUnitario * this.Quantidade);
                }

                // Other movement types round only when the product's indicator is Arredondamento,
                // and truncate otherwise. For example, 3 × 0.999 = 2.997 becomes 3.00 rounded but
                // 2.99 truncated.
                if (HelperObject.Is<MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento.Arredondamento>(this.ProdutoServico.IndicadorArredondamentoTruncamento))
                {
                    return HelperDecimal.ArredondarParaDuasCasasDecimais(this.PrecoUnitario * this.Quantidade);
                }

                return HelperDecimal.TruncarDuasCasasDecimais(this.PrecoUnitario * this.Quantidade);
            }
        }

        public virtual decimal ValorCreditoPresumido
        {
            get
            {
                // Without a formula, the credit is TotalLiquido times the percent. For example,
                // 1000 at 3% gives 30.
                if (this.FormulaCreditoPresumido == null) return this.TotalLiquido * (this.PercentualCreditoPresumido / 100);

                decimal baseCalculoCreditoPresumido = decimal.Zero;
                switch (this.FormulaCreditoPresumido.Codigo)
                {
                    // Formula 2 uses the ICMS calculation base and formula 3 uses the ICMS value.
                    // If the percentual is not an IPercentualTributado, the base stays zero and
                    // the credit is zero.
                    case 2:
                        var percentual = HelperObject.To<IPercentualTributado>(Percentual);
                        if (percentual.IsNull()) break;
                        baseCalculoCreditoPresumido = percentual.ValorBaseCalculo;
                        break;
                    case 3:
                        var percentualCreditoPresumido = HelperObject.To<IPercentualTributado>(Percentual);
                        if (percentualCreditoPresumido.IsNull()) break;
                        baseCalculoCreditoPresumido = percentualCreditoPresumido.Valor;
                        break;
                    // Formula 4 uses the gross total. Any other formula code uses the net total,
                    // as when no formula is set.
                    case 4: return this.TotalBruto * (this.PercentualCreditoPresumido / 100);
                    default: return this.TotalLiquido * (this.PercentualCreditoPresumido / 100);
                }

                return baseCalculoCreditoPresumido * (this.PercentualCreditoPresumido / 100);
            }
            
        }

        public virtual FormulaDifal FormulaDifal { get; protected set; }

        public virtual FormulaCreditoPresumido FormulaCreditoPresumido { get; protected set; }
        public virtual void SetarPercentual(Percentual percentual)
        {
            // Stores the percentual without binding it. Binding happens on the next read through
            // Percentual or during a tax sum.
            _percentual = percentual;
        }

        public virtual void SetarPercentualReformaTributaria(IPercentualReformaTributaria percentualReformaTributaria)
        {
            _percentualReformaTributaria = percentualReformaTributaria;
        }

        protected override decimal SomarImpostosReformaTributaria()
        {
            // Reform-tax totals are zeroed first so sums do not accumulate. PIS and COFINS are
            // added only when those objects exist, and the percentual is bound before the
            // interstate check reads its values.
            this.ZerarValoresImpostosReformaTributaria();

            _pis?.AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria.PIS, this);
            _cofins?.AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria.COFINS, this);

            _percentual?.SetarItem(this);

            // The poverty-fund amount is added only for an interstate percentual and a product
            // that is not a petroleum derivative.
            if (_percentual is IPercentualInterestadual && this.Produto.IsNot<DerivadoPetroleoHistorico>())
            {
                // The added amount is the destination-state ICMS plus the poverty-fund ICMS.
                // Either part counts as zero when the percentual is not an
                // IPercentualFundoCombatePobreza. For example, 12.50 plus 2.00 adds 14.50.
                var percentual10porcento = HelperObject.To<IPercentualFundoCombatePobreza>(_percentual);
                this.AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria.FundoCombatePobreza,
                    (percentual10porcento?.ValorICMSUFDestinatario ?? decimal.Zero) + (percentual10porcento?.ValorICMSFundoCombatePobreza ?? decimal.Zero));
            }

            return base.SomarImpostosReformaTributaria();
        }
    }
}
