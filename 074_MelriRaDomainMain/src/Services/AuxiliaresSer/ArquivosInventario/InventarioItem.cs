/*
 * Builds one inventory line for a company's product by combining the product's catalog data, its
 * state and federal tax setup, and the stock quantities passed in. The constructor stores these
 * inputs and truncates the valuation price to four places. The read-only properties then compute
 * their values on each read: quantity sums the four stock components, total multiplies quantity by
 * price, and the tax values come from the state taxation's non-contributor percentage or the
 * federal IPI output setting.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario
{
    public class InventarioItem
    {
        #region Propriedades Somente Leitura

        /// <summary>
        /// Set from the company product's Produto in the constructor; all the descriptive
        /// properties read from it.
        /// </summary>
        private readonly Produto _produto;
        private readonly TributacaoEstadual _tributacaoEstadual;
        private readonly TributacaoFederal _tributacaoFederal;

        private readonly decimal _quantidadeMovimentacaoEntrada;
        private readonly decimal _quantidadeMovimentacaoSaida;
        private readonly decimal _quantidadeInicial;
        private readonly decimal _quantidadeComposicao;

        #endregion

        #region Propriedades

        public virtual ProdutoEmpresa ProdutoEmpresa { get; protected set; }

        public virtual decimal Preco { get; protected set; }

        #endregion

        #region Propriedades Auxiliares

        public virtual string Descricao
        {
            // Non-printable characters are removed before the description is returned; the item
            // type description gets the same treatment.
            get { return (string) _produto.Descricao.RemoverCaracteresNaoImprimiveis(); }
        }

        public virtual string TipoItem
        {
            get { return (string) _produto.TipoItem.Descricao.RemoverCaracteresNaoImprimiveis(); }
        }

        public virtual string CodigoInterno
        {
            get { return (string) _produto.CodigoInterno; }
        }

        public virtual string CodigoBarras
        {
            get { return (string) _produto.CodigoBarras; }
        }

        public virtual string UnidadeMedida
        {
            get { return (string) _produto.UnidadeMedida.Sigla; }
        }

        public virtual string CodigoContabil
        {
            get { return (string) _produto.CodigoContabil; }
        }

        public virtual decimal Quantidade
        {
            // All four components are added, so exits lower the stock only when they are passed in
            // as negative values. For example, 10 + 5 + 0 + (-3.0005) = 11.9995, which truncates
            // to 11.999.
            get { return (_quantidadeInicial + _quantidadeMovimentacaoEntrada + _quantidadeComposicao + _quantidadeMovimentacaoSaida).TruncarValor(3); }
        }

        public virtual decimal Total
        {
            // Uses the already-truncated quantity and price, then truncates the product to two
            // places: 11.999 × 2.5 = 29.9975 gives 29.99.
            get { return (Quantidade * Preco).TruncarDuasCasasDecimais(); }
        }

        public virtual decimal Aliquota
        {
            get
            {
                // A missing state taxation or non-contributor percentage gives zero, and so does a
                // percentage that is not IPercentualTributado; a taxed percentage is read through
                // IPercentualIcms to get its ICMS rate.
                var aliquotaNaoContribuinte = _tributacaoEstadual?.ObterPercentualNaoContribuinte();

                if (aliquotaNaoContribuinte != null)
                {
                    var percentualTributado = aliquotaNaoContribuinte.To<IPercentualTributado>();

                    return percentualTributado != null
                        ? ((IPercentualIcms) percentualTributado).PercentualIcms
                        : decimal.Zero;
                }
                
                return decimal.Zero;
            }
        }

        public virtual int CsosnCst
        {
            get
            {
                // The CSOSN code is tried first and the CST ICMS code is the fallback when it
                // yields null. The result is 0 when there is no state taxation or percentage, or
                // when neither conversion yields a code.
                return (((Percentual) _tributacaoEstadual?.ObterPercentualNaoContribuinte())?.SituacaoTributaria as ISituacaoTributaria)?.ToCSOSN()?.Codigo ??
                       (((Percentual) _tributacaoEstadual?.ObterPercentualNaoContribuinte())?.SituacaoTributaria as ISituacaoTributaria)?.ToCSTICMS()?.Codigo ??
                       0;
            }
        }

        public virtual decimal AliquotaIpi
        {
            get
            {
                // A null at any step from federal taxation to IPI to output, or an output setting
                // that is not IIPITributado, gives zero.
                var aliquotaIpi = _tributacaoFederal?.TributacaoIpi?.IpiSaida;
                var iipiTributado = aliquotaIpi?.To<IIPITributado>();

                return iipiTributado != null
                    ? iipiTributado.PercentualIpi
                    : decimal.Zero;
            }
        }

        public virtual string Tributacao => _tributacaoEstadual?.ObterPercentualNaoContribuinte().ToString();

        public virtual Percentual PercentualNaoContrinuinte => (Percentual) _tributacaoEstadual?.ObterPercentualNaoContribuinte();

        public virtual bool IsSubstituicaoTributaria
        {
            get
            {
                // This property, IsTributado and IsNaoTributado do not null-check the state
                // taxation, so they need one to be set. This one is true for substitution
                // percentages and for percentages previously charged by substitution.
                var percentual = (Percentual) _tributacaoEstadual.ObterPercentualNaoContribuinte();

                return percentual.Is<IPercentualSubstituicaoTributaria>() || percentual.Is<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>();
            }
        }

        public virtual bool IsTributado
        {
            get { return _tributacaoEstadual.ObterPercentualNaoContribuinte().Is<IPercentualTributado>(); }
        }

        public virtual bool IsNaoTributado
        {
            get { return _tributacaoEstadual.ObterPercentualNaoContribuinte().Is<IPercentualNaoTributado>(); }
        }

        #endregion

        #region Construtor

        /// <summary>
        /// The company product must not be null because its Produto is read here. The price is
        /// truncated to four places, so 2.56789 becomes 2.5678.
        /// </summary>
        public InventarioItem(ProdutoEmpresa produtoEmpresa, TributacaoEstadual tributacaoEstadual, TributacaoFederal tributacaoFederal, decimal quantidadeMovimentacaoEntrada, decimal quantidadeMovimentacaoSaida, decimal quantidadeInicial, decimal quantidadeComposicao, decimal valorEscriturarInventario)
        {
            ProdutoEmpresa = produtoEmpresa;
            _produto = (Produto) produtoEmpresa.Produto;
            _tributacaoEstadual = tributacaoEstadual;
            _tributacaoFederal = tributacaoFederal;

            _quantidadeMovimentacaoEntrada = quantidadeMovimentacaoEntrada;
            _quantidadeMovimentacaoSaida = quantidadeMovimentacaoSaida;
            _quantidadeInicial = quantidadeInicial;
            _quantidadeComposicao = quantidadeComposicao;

            Preco = valorEscriturarInventario.TruncarValor(4);
        }

        /// <summary>
        /// Leaves the product and both taxations unset and all quantities and the price at zero.
        /// </summary>
        public InventarioItem()
        {
            
        }

        #endregion
    }
}
