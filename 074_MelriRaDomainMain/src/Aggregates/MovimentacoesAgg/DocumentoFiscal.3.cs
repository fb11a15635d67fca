/*
 * Computes document-level tax totals by walking Itens again on every read, with nothing cached.
 * Each property keeps only items that implement a given item or percentage interface and sums one
 * of their values. Items that fail the filter add nothing, and an empty Itens gives zero or "".
 * PIS, COFINS and the IBS total are not read from a property here; each item is passed to the
 * per-item helpers RespectivaCofins, RespectivaPis and CalculaIbs.
 */
using System.Linq;


using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Services;

using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public abstract partial class DocumentoFiscal : DocumentoAuxiliar, IMovimentacaoEfetivacao
    {
        #region Valores total de base de calculos de impostos

        //essas variaveis sao total de todos os itens
        public virtual decimal TotalBaseCalculoIcmsSubstituicaoTributariaRetido => Itens.Where(i => i is IItemDocumentoFiscalProduto).Select(i => (IItemDocumentoFiscalProduto)i).Select(i => i as IPercentual).OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>().Sum(i => i.BaseCalculoIcmsSubstituicaoTributariaRetido);

        /// <summary>
        /// The `as IPercentual` step turns product items without a percentage into null, and OfType
        /// then drops them, so only items with retained substitution tax are summed.
        /// </summary>
        public virtual decimal ValorIcmsSubstituicaoTributariaRetido => Itens.Where(i => i is IItemDocumentoFiscalProduto).Select(i => (IItemDocumentoFiscalProduto)i).Select(i => i as IPercentual).OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>().Sum(i => i.ValorIcmsSubstituicaoTributariaRetido);

        /// <summary>
        /// Despite the name, this returns the rate of the first product item with substitution tax,
        /// not an average. For example, items at 18% and 12% give 18.
        /// </summary>
        public virtual decimal MediaAliquotaIcmsSubstituicaoTributaria
        {
            get
            {
                var primeiro = Itens.Where(i => i is IItemDocumentoFiscalProduto).Select(i => (IItemDocumentoFiscalProduto)i).Select(i => i as IPercentual).OfType<IPercentualSubstituicaoTributaria>().FirstOrDefault();
                // There are no product items with a substitution percentage, so zero is returned.
                if(primeiro == null) return decimal.Zero;
                return primeiro.AliquotaIcmsSubstituicaoTributaria;
            }
        }

        #endregion

        #region lei12741 - Valor Aproximado de impostos

        /// <summary>
        /// The federal part comes from any fiscal item, the state part only from products, and the
        /// municipal part only from services. A product with 10 federal and a service with 5
        /// federal give 15 here.
        /// </summary>
        protected virtual decimal ValorAproximadoImpostoFederal => Itens.Where(i => i is IItemDocumentoFiscal).Select(i => (IItemDocumentoFiscal)i).Sum(i => i.ValorAproximadoImpostoFederal);

        protected virtual decimal ValorAproximadoImpostoEstadual => Itens.Where(i => i is IItemDocumentoFiscalProduto).Select(i => (IItemDocumentoFiscalProduto)i).Sum(i => i.ValorAproximadoImpostoEstadual);

        protected virtual decimal ValorAproximadoImpostoMunicipal => Itens.Where(i => i is IItemDocumentoFiscalServico).Select(i => (IItemDocumentoFiscalServico)i).Sum(i => i.ValorAproximadoImpostoMunicipal);

        /// <summary>
        /// Only the first fiscal item is read. If its source is null, the result is "" even when
        /// later items carry one.
        /// </summary>
        protected virtual string FonteValorAproximadoImposto => Itens.Where(i => i is IItemDocumentoFiscal).Select(i => (IItemDocumentoFiscal)i).Select(i => i.FonteValorAproximadoImposto).FirstOrDefault() ?? "";

        protected virtual string ChaveValorAproximadoImposto => Itens.Where(i => i is IItemDocumentoFiscal).Select(i => (IItemDocumentoFiscal)i).Select(i => i.ChaveValorAproximadoImposto).FirstOrDefault() ?? "";

        /// <summary>
        /// This reads each item's NcmNbs average, apart from the federal, state and municipal
        /// values above.
        /// </summary>
        public virtual decimal TotalAproximadoImpostos => Itens.Where(i => i is IItemNcmNbs).Select(i => i as IItemNcmNbs).Select(i => i.NcmNbs).Sum(i => i.ValorMedioTotalImpostos);

        #endregion

        #region Valores por PIS/COFINS

        /// <summary>
        /// Every item, fiscal or not, is handed to RespectivaCofins, which decides its share.
        /// </summary>
        public virtual decimal TotalCofins => Itens.Sum(i => RespectivaCofins(i));

        public virtual decimal TotalPis => Itens.Sum(i => RespectivaPis(i));

        #endregion

        #region Valores por IBS / CBS

        public virtual decimal TotalBaseCalculoIbsCbs => Itens.Where(i => i is IItemDocumentoFiscal).Select(i => (IItemDocumentoFiscal)i).Select(i => i as IPercentualReformaTributaria).OfType<IValorBaseCalculo>().Sum(i => i.ValorBaseCalculo);

        /// <summary>
        /// Only items whose percentage supports deferral count.
        /// </summary>
        public virtual decimal TotalDiferimentoIbs => Itens.Where(i => i is IItemDocumentoFiscal).Select(i => (IItemDocumentoFiscal)i).Select(i => i as IPercentualReformaTributaria).OfType<IPercentualComDiferimento>().Sum(i => i.ValorDiferimentoIbs);

        public virtual decimal TotalDiferimentoIbsMunicipio => Itens.Where(i => i is IItemDocumentoFiscal).Select(i => (IItemDocumentoFiscal)i).Select(i => i as IPercentualReformaTributaria).OfType<IPercentualComDiferimento>().Sum(i => i.ValorDiferimentoIbsMunicipio);

        public virtual decimal TotalDiferimentoCbs => Itens.Where(i => i is IItemDocumentoFiscal).Select(i => (IItemDocumentoFiscal)i).Select(i => i as IPercentualReformaTributaria).OfType<IPercentualComDiferimento>().Sum(i => i.ValorDiferimentoCbs);

        public virtual decimal TotalIbsUf => Itens.Where(i => i is IItemDocumentoFiscal).Select(i => (IItemDocumentoFiscal)i).Select(i => i as IPercentualReformaTributaria).OfType<IPercentualTributado>().Sum(i => i.ValorIbsUf);

        /// <summary>
        /// The municipal IBS filters on IPercentualIbsMunicipio, while the UF part filters on
        /// IPercentualTributado, so an item can add to one and not the other.
        /// </summary>
        public virtual decimal TotalIbsMunicipio => Itens.Where(i => i is IItemDocumentoFiscal).Select(i => (IItemDocumentoFiscal)i).Select(i => i as IPercentualReformaTributaria).OfType<IPercentualIbsMunicipio>().Sum(i => i.ValorIbsMunicipio);

        /// <summary>
        /// This total is built from CalculaIbs per item, not by adding TotalIbsUf and
        /// TotalIbsMunicipio.
        /// </summary>
        public virtual decimal TotalIbs => Itens.Sum(i => CalculaIbs(i));

        #endregion
    }
}
