/*
 * Computes document-wide totals for the CBS and IBS reform-tax amounts by adding up the values
 * held in each fiscal item's Percentuais object. Every property runs the same pipeline: keep the
 * items that implement IItemDocumentoFiscal, cast their Percentuais to
 * IPercentualReformaTributaria, keep only those that implement the interface carrying the wanted
 * amount, and sum that amount. The totals are computed again on each read from the current Itens,
 * so no call order is needed and nothing is cached.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using MongoDB.Bson;
    using System.Linq;
    using CadastrosAgg;
    using CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using Domain.Types;
    using MovimentacoesAgg.Itens;

    /// <summary>
    /// The documento fiscal class.
    /// </summary>
    public abstract partial class DocumentoFiscal : DocumentoAuxiliar, IMovimentacaoEfetivacao
    {
        #region Public Properties

        /// <summary>
        /// If an item's Percentuais is not an IPercentualReformaTributaria, the explicit cast
        /// throws instead of skipping that item. A null Percentuais casts to null and OfType then
        /// drops it. If no item qualifies, Sum returns 0.
        /// </summary>
        public virtual decimal TotalCbs => this.Itens
                                   .Where(f => f is IItemDocumentoFiscal)
                                   .OfType<IItemDocumentoFiscal>()
                                   .Select(p => (IPercentualReformaTributaria)p.Percentuais)
                                   .OfType<IPercentualTributado>()
                                   .Sum(q => q.Cbs);

        /// <summary>
        /// Only items whose TipoBaseCalculo is PisCofins and whose credit-presumido percentuais
        /// have DescontarVlrBcIntRural set are counted. For example, amounts of 10.50 (flag set)
        /// and 4.25 (flag clear) give 10.50.
        /// </summary>
        public virtual decimal TotalCreditoPresumidoIbsDescontarTotal => this.Itens
                             .Where(f => f is IItemDocumentoFiscal && ((IItemDocumentoFiscal)f).TipoBaseCalculo == ETipoBaseCalculo.PisCofins)
                             .OfType<IItemDocumentoFiscal>()
                             .Select(p => (IPercentualReformaTributaria)p.Percentuais)?
                             .OfType<IPercentualCreditoPresumido>()?
                             .Where(p => p.DescontarVlrBcIntRural)?
                             .Sum(q => q.CreditoPresumidoIbs) ?? 0;

        /// <summary>
        /// Unlike the total above, this one ignores the base type and the DescontarVlrBcIntRural
        /// flag, so it sums the IBS presumed credit of every qualifying item. For example, 10.50
        /// and 4.25 give 14.75.
        /// </summary>
        public virtual decimal TotalCreditoPresumidoIbs => this.Itens
                             .Where(f => f is IItemDocumentoFiscal)
                             .OfType<IItemDocumentoFiscal>()
                             .Select(p => (IPercentualReformaTributaria)p.Percentuais)
                             .OfType<IPercentualCreditoPresumido>()
                             .Sum(q => q.CreditoPresumidoIbs);

        /// <summary>
        /// This is the CBS counterpart of the IBS presumed-credit total and uses the same item
        /// selection.
        /// </summary>
        public virtual decimal TotalCreditoPresumidoCbs => this.Itens
                             .Where(f => f is IItemDocumentoFiscal)
                             .OfType<IItemDocumentoFiscal>()
                             .Select(p => (IPercentualReformaTributaria)p.Percentuais)
                             .OfType<IPercentualCreditoPresumido>()
                             .Sum(q => q.CreditoPresumidoCbs);

        /// <summary>
        /// Only percentuais that implement IPercentualEstornoCredito contribute. Items without that
        /// interface add nothing rather than failing.
        /// </summary>
        public virtual decimal TotalIbsEstornado => this.Itens
                             .Where(f => f is IItemDocumentoFiscal)
                             .OfType<IItemDocumentoFiscal>()
                             .Select(p => (IPercentualReformaTributaria)p.Percentuais)
                             .OfType<IPercentualEstornoCredito>()
                             .Sum(q => q.EstornoCreditoIbs);

        /// <summary>
        /// This is the CBS counterpart of the IBS reversal total and uses the same filter.
        /// </summary>
        public virtual decimal TotalCbsEstornado => this.Itens
                             .Where(f => f is IItemDocumentoFiscal)
                             .OfType<IItemDocumentoFiscal>()
                             .Select(p => (IPercentualReformaTributaria)p.Percentuais)
                             .OfType<IPercentualEstornoCredito>()
                             .Sum(q => q.EstornoCreditoCbs);


        /// <summary>
        /// Only items whose percentuais implement IPercentualMonofasico contribute. The five totals
        /// below read other amounts from the same set of items.
        /// </summary>
        public virtual decimal TotalIbsMonofasico => this.Itens
                             .Where(f => f is IItemDocumentoFiscal)
                             .OfType<IItemDocumentoFiscal>()
                             .Select(p => (IPercentualReformaTributaria)p.Percentuais)
                             .OfType<IPercentualMonofasico>()
                             .Sum(q => q.IbsMonofasico);

        /// <summary>
        /// This uses the same monofásico selection as the IBS total and sums CbsMonofasico.
        /// </summary>
        public virtual decimal TotalCbsMonofasico => this.Itens
                             .Where(f => f is IItemDocumentoFiscal)
                             .OfType<IItemDocumentoFiscal>()
                             .Select(p => (IPercentualReformaTributaria)p.Percentuais)
                             .OfType<IPercentualMonofasico>()
                             .Sum(q => q.CbsMonofasico);

        /// <summary>
        /// This sums the IBS monofásico amount subject to retention and does not subtract anything
        /// already retained.
        /// </summary>
        public virtual decimal TotalIbsMonofasicoSujeitoRetencao => this.Itens
                             .Where(f => f is IItemDocumentoFiscal)
                             .OfType<IItemDocumentoFiscal>()
                             .Select(p => (IPercentualReformaTributaria)p.Percentuais)
                             .OfType<IPercentualMonofasico>()
                             .Sum(q => q.IbsMonofasicoSujeitoRetencao);

        /// <summary>
        /// This is the CBS counterpart of the retention-subject total.
        /// </summary>
        public virtual decimal TotalCbsMonofasicoSujeitoRetencao => this.Itens
                             .Where(f => f is IItemDocumentoFiscal)
                             .OfType<IItemDocumentoFiscal>()
                             .Select(p => (IPercentualReformaTributaria)p.Percentuais)
                             .OfType<IPercentualMonofasico>()
                             .Sum(q => q.CbsMonofasicoSujeitoRetencao);

        /// <summary>
        /// This sums the IBS monofásico amount already retained, from the same items as the other
        /// monofásico totals.
        /// </summary>
        public virtual decimal TotalIbsMonofasicoRetido => this.Itens
                             .Where(f => f is IItemDocumentoFiscal)
                             .OfType<IItemDocumentoFiscal>()
                             .Select(p => (IPercentualReformaTributaria)p.Percentuais)
                             .OfType<IPercentualMonofasico>()
                             .Sum(q => q.IbsMonofasicoRetido);

        /// <summary>
        /// This is the CBS counterpart of the retained total.
        /// </summary>
        public virtual decimal TotalCbsMonofasicoRetido => this.Itens
                             .Where(f => f is IItemDocumentoFiscal)
                             .OfType<IItemDocumentoFiscal>()
                             .Select(p => (IPercentualReformaTributaria)p.Percentuais)
                             .OfType<IPercentualMonofasico>()
                             .Sum(q => q.CbsMonofasicoRetido);

        #endregion
    }
}
