using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public abstract partial class DocumentoFiscal : DocumentoAuxiliar, IMovimentacaoEfetivacao, IMovimentacaoPagamentoRecebimento
    {
        #region Impostos

        #region PIS/COFINS

        /// <summary>
        /// Totalizador do PIS Substituição Tributária
        /// </summary>
        public virtual decimal TotalPisSubstituicaoTributaria => Itens.Where(item => item is IItemDocumentoFiscal).Cast<IItemDocumentoFiscal>().Select(item => item.Tributacoes.Pis).OfType<IPISCOFINSSubstituicaoTributaria>().Sum(pis => pis.ValorPis);

        /// <summary>
        /// Totalizador do COFINS Substituição Tributária
        /// </summary>
        public virtual decimal TotalCofinsSubstituicaoTributaria => Itens.Where(item => item is IItemDocumentoFiscal).Cast<IItemDocumentoFiscal>().Select(item => item.Tributacoes.Cofins).OfType<IPISCOFINSSubstituicaoTributaria>().Sum(pis => pis.ValorCofins);

        #endregion

        #region ICMS

        /// <summary>
        /// Totalizador de Crédito ICMS Simples Nacional da NF
        /// </summary>
        public virtual decimal TotalCreditoSimplesNacional => Itens.Where(item => item is IItemDocumentoFiscalProduto).Cast<IItemDocumentoFiscalProduto>().Select(item => item.Tributacoes.Estadual).OfType<IPercentualSimplesNacional>().Sum(percentualSimplesNacional => percentualSimplesNacional.ValorIcms);

        #endregion

        #region ISS

        /// <summary>
        /// Totalizador de Base de Cálculo ISS da NF
        /// </summary>
        public virtual decimal TotalBaseCalculoIss => Itens.Where(item => item is IItemDocumentoFiscalServico).Cast<IItemDocumentoFiscalServico>().Select(item => item.Tributacoes.Municipal).OfType<IISSNormal>().Sum(iss => iss.BaseCalculoISS);

        /// <summary>
        /// Totalizador de Redução de Base de Cálculo ISS da NF
        /// </summary>
        public virtual decimal TotalReducaoBaseCalculoIss => Itens.Where(item => item is IItemDocumentoFiscalServico).Cast<IItemDocumentoFiscalServico>().Select(item => item.Tributacoes.Municipal).OfType<IISSNormal>().Sum(iss => iss.ReducaoBaseCalculoIss);

        /// <summary>
        /// Totalizador de CPP da NF
        /// </summary>
        public virtual decimal TotalCpp => Itens.Where(item => item is IItemDocumentoFiscalServico).Cast<IItemDocumentoFiscalServico>().Select(item => item.Tributacoes.Municipal).Sum(iss => iss.Cpp);

        /// <summary>
        /// Totalizador do IRRF da NF
        /// </summary>
        public virtual decimal TotalIrrf => Itens.Where(item => item is IItemDocumentoFiscalServico).Cast<IItemDocumentoFiscalServico>().Select(item => item.Tributacoes.Municipal).Sum(iss => iss.IrrfValor);

        #endregion

        #region Federal Servico

        /// <summary>
        /// Totalizador do PIS da NF
        /// </summary>
        public virtual decimal TotalPisServicos => Itens.Where(item => item is IItemDocumentoFiscalServico).Cast<IItemDocumentoFiscalServico>().Select(item => item.Tributacoes.Pis).OfType<IValor>().Sum(pis => pis.ValorPis);

        /// <summary>
        /// Totalizador do COFINS da NF
        /// </summary>
        public virtual decimal TotalCofinsServicos => Itens.Where(item => item is IItemDocumentoFiscalServico).Cast<IItemDocumentoFiscalServico>().Select(item => item.Tributacoes.Cofins).OfType<IValor>().Sum(cofins => cofins.ValorCofins);

        #endregion

        #region Estadual

        /// <summary>
        /// Totalizador do ICMS da NF
        /// </summary>
        public override decimal TotalIcms => Itens.Where(item => item is IItemDocumentoFiscalProduto).Cast<IItemDocumentoFiscalProduto>().Select(item => item.Tributacoes.Estadual).OfType<IPercentualTributado>().Sum(percentual => percentual.ValorIcms);

        /// <summary>
        /// Totalizador de ICMS Diferido da NF
        /// </summary>
        public virtual decimal TotalIcmsDiferido => Itens.Where(item => item is IItemDocumentoFiscalProduto).Cast<IItemDocumentoFiscalProduto>().Select(item => item.Tributacoes.Estadual).OfType<IPercentualComDiferimento>().Sum(percentual => percentual.ValorIcmsDiferido);

        /// <summary>
        /// Totalizador da Base de Cálculo do ICMS da NF
        /// </summary>
        public virtual decimal TotalBaseCalculoIcms => Itens.Where(item => item is IItemDocumentoFiscalProduto).Cast<IItemDocumentoFiscalProduto>().Select(item => item.Tributacoes.Estadual).OfType<IPercentualTributado>().Sum(percentual => percentual.BaseCalculoIcms);

        /// <summary>
        /// Totalizador da Base de Cálculo do ICMS da Substituição Tributária da NF
        /// </summary>
        public virtual decimal TotalBaseCalculoIcmsSubstituicaoTributaria => Itens.Where(item => item is IItemDocumentoFiscalProduto).Cast<IItemDocumentoFiscalProduto>().Select(item => item.Tributacoes.Estadual).OfType<IPercentualSubstituicaoTributaria>().Sum(percentual => percentual.BaseCalculoIcmsSubstituicaotributaria);

        /// <summary>
        /// Totalizador da ICMS da Substituição Tributária da NF
        /// </summary>
        public virtual decimal ValorIcmsSubstituicaoTributaria => Itens.Where(item => item is IItemDocumentoFiscalProduto).Cast<IItemDocumentoFiscalProduto>().Select(item => item.Tributacoes.Estadual).OfType<IPercentualSubstituicaoTributaria>().Sum(percentual => percentual.ValorIcmsSubstituicaotributaria);

        #endregion

        #endregion
    }
}
