/*
 * Holds hand-entered IBS, municipal IBS and CBS rates, reductions and presumed-credit percentages
 * for a document item, and derives effective rates and regular-regime amounts from them. Entered
 * values and stored amounts have protected setters, so only this class or a subclass fills them;
 * derived values are recomputed on every read. The effective rate multiplies the base rate by both
 * reduction factors, so reductions compound: AliquotaIbs 10, IBS reduction 40 and government
 * reduction 20 give 10 × 0.6 × 0.8 = 4.8. The government reduction is read from the item that
 * SetarItem stores.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Services.MovimentacoesSer;

    /// <summary>
    /// Implements the municipal IBS marker alongside the entered-percentage contract, and inherits
    /// item handling from PercentualReformaTributaria.
    /// </summary>
    public class PercentualAliquotaReduzidaDigitado : PercentualReformaTributaria, IPercentualReformaTributariaDigitado, IPercentualIbsMunicipio
    {
        /// <summary>
        /// Kept so the government-purchase reduction can be read from the current item; it stays
        /// null until SetarItem runs.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;

        public virtual decimal AliquotaIbs { get; protected set; }

        public virtual decimal AliquotaCbs { get; protected set; }

        public virtual decimal PercentualIcmsProgressivo { get; protected set; }

        public virtual decimal PercentualReducaoAliquotaIbsMunicipio { get; protected set; }

        public virtual decimal PercentualReducaoAliquotaIbs { get; protected set; }

        public virtual decimal PercentualReducaoAliquotaCbs { get; protected set; }
 
        public virtual decimal PercentualCreditoPresumidoIbs { get; protected set; }
      
        public virtual decimal PercentualCreditoPresumidoCbs { get; protected set; }

        public virtual decimal AliquotaIbsMunicipio { get; protected set; }

        /// <summary>
        /// Presumed-credit code carried with the entered percentages; no calculation in this class
        /// reads it.
        /// </summary>
        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }

        public virtual PercentualRegular PercentualRegular { get; protected set; }

        /// <summary>
        /// Uses the item's own reduction percentage only when the item converts to an
        /// output-document item flagged as a government sale; a null conversion, a false flag or a
        /// null percentage all give 0. This value is the second factor in all three effective
        /// rates.
        /// </summary>
        public virtual decimal PercentualReducaoCompraGovernamental => (HelperObject.To<IItemDocumentoFiscalSaida>(Item)?.VendaOrgaoGovernamental ?? false)
            ? HelperObject.To<IItemDocumentoFiscalSaida>(Item)?.PercentualReducaoAliquota ?? 0 : 0;

        /// <summary>
        /// Aliquota total de ibs
        /// </summary>
        public virtual decimal PercentualEfetivoIbs => AliquotaIbs * (1 - PercentualReducaoAliquotaIbs / 100) * (1 - PercentualReducaoCompraGovernamental / 100);
        
        /// <summary>
        /// Aliquota total de ibs do municipio
        /// </summary>
        public virtual decimal PercentualEfetivoIbsMunicipio => AliquotaIbsMunicipio * (1 - PercentualReducaoAliquotaIbsMunicipio / 100) * (1 - PercentualReducaoCompraGovernamental / 100);

        /// <summary>
        /// Aliquota total de cbs
        /// </summary>
        public virtual decimal PercentualEfetivoCbs => AliquotaCbs * (1 - PercentualReducaoAliquotaCbs / 100) * (1 - PercentualReducaoCompraGovernamental / 100);

        /// <summary>
        /// Valor Base do calculo. 
        /// </summary>
        public virtual decimal ValorBaseCalculo { get; protected set; }


        /// <summary>
        /// Valor do IBS
        /// </summary>
        public virtual decimal ValorIbs { get; protected set; }

        /// <summary>
        /// Valor do IBS do municipio
        /// </summary>
        public virtual decimal ValorIbsMunicipio { get; protected set; }

        /// <summary>
        /// Valor do CBS
        /// </summary>
        public virtual decimal ValorCbs { get; protected set; }

        /// <summary>
        /// Valor credito presumido IBS.
        /// </summary>
        public virtual decimal ValorCreditoPresumidoIbs { get; protected set; }

        /// <summary>
        /// Valor credito presumido CBS
        /// </summary> 
        public virtual decimal ValorCreditoPresumidoCbs { get; protected set; }

        /// <summary>
        /// Fixed at 100, so the whole base is always taxed regardless of item.
        /// </summary>
        public virtual decimal PercentualBaseCalculo => 100;

        /// <summary>
        /// Rates come from PercentualRegular; when it is null the rate passed is 0, and the amount
        /// is recomputed from the current base on each read.
        /// </summary>
        public virtual decimal ValorIbsRegular => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualRegular?.AliquotaIbsUf ?? 0);

        public virtual decimal ValorIbsRegularMunicipio => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualRegular?.AliquotaIbsMunicipio ?? 0);

        public virtual decimal ValorCbsRegular => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualRegular?.AliquotaCbs ?? 0);

        /// <summary>
        /// Calls the base first and then stores the item here, so the government-purchase reduction
        /// follows whichever item was set last.
        /// </summary>
        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            base.SetarItem(item);
            Item = item;
        }
    }
}
