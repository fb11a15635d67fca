using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Infrastructure.Crosscutting.Model.ItensBase.ProdutosGeladeira;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MelriRa.Application.Main.Dto.DocumentoFiscalAgg.DocumentosFiscais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Infrastructure.Crosscutting.Enum.OperacoesFiscal;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Item saída de produto.
    /// </summary>
    public class ItemDocumentoFiscalSaidaProdutoDigitado : ItemDocumentoFiscalSaidaDigitado, IItemDocumentoFiscalProduto, IItemComissao, IItemSaidaProduto, IItemSaidaDepartamento
    {
        private IIPI _iPI;
        private IPercentual _percentual;
        private PessoaHistorico _vendedor;
        private IndicadorEscalaRelevante _indicadorEscalaRelevante;

        /// <summary>
        /// Informações adicionais do produto.
        /// </summary>
        public virtual string InformacaoAdicionaisProduto => ObservacaoST.ObterObservacaoSt(this) + ObservacaoMonofasico.ObterObservacaoMonofasico((IItemDocumentoFiscalProduto) this) + this.ObterInformacaoAdicionaisProduto(this.EstoqueMovimentacao);

        /// <summary>
        /// Vendedor quando item for uma saída.
        /// </summary>
        public virtual PessoaHistorico Vendedor
        {
            get { return _vendedor; }
            protected set
            {
                _vendedor = value;
                // VendedorReferencia is kept in step with Vendedor, so clearing the salesperson
                // also resets the reference to ObjectId.Empty.
                VendedorReferencia = _vendedor == null ? ObjectId.Empty : _vendedor.PessoaReferencia;
            }
        }

        /// <summary>
        /// Componentes removidos do produto.
        /// </summary>
        public virtual IEnumerable<ComponenteBase> ComponentesRemovidos { get; protected set; }

        /// <summary>
        /// Desconta o imposto do ICMS desonerado.
        /// </summary>
        public virtual bool DescontarValorIcmsDesonerado { get; protected set; }

        /// <summary>
        /// Peso bruto.
        /// </summary>
        public virtual decimal PesoBruto { get; protected set; }

        /// <summary>
        /// Peso liquido.
        /// </summary>
        public virtual decimal PesoLiquido { get; protected set; }

        /// <summary>
        /// Total Peso Bruto (Quantidade * PesoBruto)
        /// </summary>
        public virtual decimal TotalPesoBruto => Quantidade * PesoBruto;

        /// <summary>
        /// Total Peso Liquido (Quantidade * PesoLiquido)
        /// </summary>
        public virtual decimal TotalPesoLiquido => Quantidade * PesoLiquido;

        /// <summary>
        /// EstoqueMovimentacao.
        /// </summary>
        public virtual EstoqueMovimentacao EstoqueMovimentacao { get; protected set; }

        /// <inheritdoc />
        public override Tributacao Tributacao => Percentual.SituacaoTributaria.Tipo;

        /// <inheritdoc />
        public override decimal Aliquota
        {
            get
            {
                // Only a percentual that converts to IPercentualTributado has an ICMS rate; every
                // other kind gives 0.
                IPercentualTributado percentualTributado = Percentual.To<IPercentualTributado>();

                if (percentualTributado == null)
                    return 0m;

                return percentualTributado.PercentualIcms;
            }
        }

        /// <summary>
        /// Percentual.
        /// </summary>
        public virtual IPercentual Percentual
        {
            get
            {
                // The item is attached to the percentual on every read, not only when it is set,
                // so tax calculations that reach back to the item see this line. The same instance
                // is returned either way; a null percentual is returned as null without the call.
                IPercentual temp = _percentual;
                if (temp != null)
                    temp.SetarItem(this);

                return _percentual;
            }

            protected set { _percentual = value; }
        }

        /// <summary>
        /// IPI.
        /// </summary>
        public virtual IIPI IPI
        {
            get
            {
                // As with Percentual, each read attaches this item to the IPI record before
                // returning it; a null record is returned unchanged.
                IIPI temp = _iPI;
                if (temp != null)
                    temp.SetarItem(this);

                return _iPI;
            }

            protected set { _iPI = value; }
        }

        /// <summary>
        /// Código especificador substituição tributaria.
        /// </summary>
        public virtual string CodigoEspecificadorSubstituicaoTributaria { get; protected set; }

        /// <summary>
        /// Atualizar código especificador substituição tributaria.
        /// </summary>
        /// <param name="codigoEspecificadorSubstituicaoTributaria">Código especificador substituição tributaria.</param>
        public virtual void AtualizarCodigoEspecificadorSubstituicaoTributaria(string codigoEspecificadorSubstituicaoTributaria)
        {
            // Empty input is stored as null, so the code is either absent or has content.
            CodigoEspecificadorSubstituicaoTributaria = HelperString.IsEmptyUseNull(codigoEspecificadorSubstituicaoTributaria);
        }

        /// <summary>
        /// Indicador escala relevante.
        /// </summary>
        public virtual IndicadorEscalaRelevante IndicadorEscalaRelevante
        {
            // A null stored indicator reads as IndicadoresEscalaRelevante.Padrao, so callers never
            // see null here; the stored field stays null until set.
            get { return _indicadorEscalaRelevante ?? IndicadoresEscalaRelevante.Padrao; }
            protected set { _indicadorEscalaRelevante = value; }
        }

        /// <summary>
        /// Cnpj do fabricante da mercadoria, obrigatório para produto em escala relevante.
        /// </summary>
        public virtual string CnpjFabricante { get; protected set; }

        /// <summary>
        /// Código de benefício fiscal na UF aplicado ao item.
        /// </summary>
        public virtual string CodigoBeneficioFiscalUf { get; protected set; }

        /// <summary>
        /// Produto do item.
        /// </summary>
        public virtual ProdutoHistorico Produto => ProdutoServico as ProdutoHistorico;

        /// <summary>
        /// ID da ficha de conteúdo de importação.
        /// </summary>
        public virtual string NumeroControleFichaConteudoImportacao { get; protected set; }

        /// <summary>
        /// Setar código de benefício fiscal na UF aplicado ao item.
        /// </summary>
        /// <param name="codigoBeneficioFiscalUf">Código de benefício fiscal na UF aplicado ao item.</param>
        public virtual void SetarCodigoBeneficioFiscalUf(string codigoBeneficioFiscalUf)
        {
            CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        /// <summary>
        /// Setar código de benefício fiscal para crédito presumido de exportação.
        /// </summary>
        /// <param name="codigoBeneficioFiscalCreditoPresumido">Código de benefício fiscal para crédito presumido de exportação.</param>
        public virtual void SetarCodigoBeneficioFiscalCreditoPresumido(string codigoBeneficioFiscalCreditoPresumido)
        {
            CodigoBeneficioFiscalCreditoPresumido = codigoBeneficioFiscalCreditoPresumido;
        }

        /// <summary>
        /// Adicionar imposto.
        /// </summary>
        /// <param name="valor">Valor</param>
        public virtual void AdicionarImposto(decimal valor)
        {
        }

        /// <summary>
        /// Não efetivar.
        /// </summary>
        public virtual bool NaoEfetivar
        {
            // The line is not posted when the fiscal operation does not move stock, when the stock
            // movement has no quantities, or when it is a fuel output item whose product is not
            // LPG. Only LPG among fuel items is posted here. This getter reads
            // EstoqueMovimentacao.Quantidades directly, so a null EstoqueMovimentacao throws
            // instead of returning true.
            get { return !OperacaoFiscal.MovimentaEstoque || EstoqueMovimentacao.Quantidades == null || (this is IItemSaidaCombustivel && !(Produto is GlpHistorico)); }
        }

        /// <summary>
        /// Bloquear alteração da operação fiscal.
        /// </summary>
        public virtual bool BloquearAlteracaoOperacaoFiscal { get; protected set; } = false;

        /// <summary>
        /// Método responsável pela efetivaçaõ da movimentação de estoque.
        /// </summary>
        public virtual void Efetivar()
        {
            // Efetivar is a no-op whenever NaoEfetivar holds, so callers may invoke it for every
            // item without checking first.
            if (NaoEfetivar)
                return;

            // The factory is given the document's movement and this item before Criar, and the
            // posting itself runs in the object Criar returns.
            FluentFactory<EfetivacaoEstoqueMovimentacaoItemDocumentoFiscalFactory>.Init().SetarMovimentacao(ObterMovimentacao()).SetarItem(this).Criar().Efetivar();
        }

        /// <summary>
        /// Obter comissão item.
        /// </summary>
        public virtual ItemComissao ObterComissaoItem()
        {
            // Commission applies only when the salesperson is a FisicaHistorico; any other kind of
            // person, or no salesperson, gives null.
            if (Vendedor is FisicaHistorico fisica)
            {
                decimal percentual = ProdutoServico.PercentualComissao;

                // A zero or negative commission rate on the product means no commission line, not
                // a zero-value one.
                if (percentual <= 0m)
                    return null;

                decimal baseCalculo = this.ObterBaseCalculoComissao(fisica.Vendedor);

                // A zero base also yields null, so callers receive either a usable commission or
                // null, never one worth zero. A negative base is still passed on.
                if (baseCalculo == 0m)
                    return null;

                // Abatimento is always false for commissions built from this item.
                return ItemComissao.Criar()
                                   .ComBaseCalculo(baseCalculo)
                                   .ComPercentual(percentual)
                                   .ComColaborador(fisica)
                                   .ComTipoComissao(fisica.Vendedor.Comissao)
                                   .ComAbatimentoComissao(false).Build();
            }

            return null;
        }

        /// <inheritdoc />
        public virtual ICondicaoEspecial CondicaoEspecial { get; protected set; }

        /// <inheritdoc />
        public virtual decimal LimiteDesconto { get; protected set; }

        /// <inheritdoc />
        public virtual ObjectId DepartamentoReferencia { get; protected set; }

        /// <inheritdoc />
        public override decimal ValorLimiteDesconto
        {
            get
            {
                // A non-zero LimiteDesconto is read as a percentage of TotalBruto: with TotalBruto
                // 200 and LimiteDesconto 15 the limit is 30. A negative limit gives a negative
                // value.
                if (LimiteDesconto != 0)
                    return (TotalBruto * LimiteDesconto) / 100;
                else
                    return TotalBruto - 0.01m;
            }
        }

        #region OperacaoFiscalSpedFiscal

        /// <summary>
        /// Fórmula Difal.
        /// </summary>
        public virtual FormulaDifal FormulaDifal { get; protected set; }

        /// <summary>
        /// Código de benefício fiscal para crédito presumido de exportação.
        /// </summary>
        public virtual string CodigoBeneficioFiscalCreditoPresumido { get; protected set; }

        /// <summary>
        /// Percentual de crédito presumido.
        /// </summary>
        public virtual decimal PercentualCreditoPresumido { get; protected set; }

        /// <summary>
        /// Chave de acesso do nfe referenciado origem.
        /// </summary>
        public virtual string ChaveAcessoDfeReferenciado { get; protected set; }

        /// <summary>
        /// Numero do item que referencia no documento fiscal original.
        /// </summary>
        public virtual int NumeroItemDfeReferenciado { get; protected set; }

        /// <summary>
        /// Valor de crédito presumido
        /// </summary>
        public virtual decimal ValorCreditoPresumido { get; protected set; }

        /// <summary>
        /// Fórmula de Crédito Presumido.
        /// </summary>
        public virtual FormulaCreditoPresumido FormulaCreditoPresumido { get; protected set; }
        #endregion

        #region Métodos

        /// <summary>
        /// Setar percentual.
        /// </summary>
        /// <param name="percentual">Percentual.</param>
        public virtual void SetarPercentual(Percentual percentual)
        {
            Percentual = percentual;
        }

        /// <summary>
        /// Setar percentual de reforma tributária.
        /// </summary>
        /// <param name="percentualReformaTributaria">Percentual de reforma tributária.</param>
        public virtual void SetarPercentualReformaTributaria(IPercentualReformaTributaria percentualReformaTributaria)
        {
            PercentualReformaTributaria = percentualReformaTributaria;
        }

        #endregion
    }
}
