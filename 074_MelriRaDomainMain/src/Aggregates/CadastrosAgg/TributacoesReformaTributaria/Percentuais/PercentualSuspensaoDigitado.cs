/*
 * Holds IBS, CBS and municipal IBS rates and values for one document item, with the rates stored
 * as typed values rather than derived. SetarItem links the item, and the government-purchase
 * reduction is read from that item. The effective rates scale the typed rates by that reduction.
 * The regular values apply the rates of PercentualRegular to ValorBaseCalculo through
 * CalculoService.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualSuspensaoDigitado : PercentualReformaTributaria, IGrupoIbsCbs550, IPercentualTributado, IPercentualReformaTributaria, IPercentualIcmsProgressivo, IPercentualReformaTributariaDigitado, IPercentualCreditoPresumido, IPercentualRegular, IValorBaseCalculo, IPercentualEstornoCredito, IPercentualIbsMunicipio, IPercentualReducaoAliquota, IPercentualAdRem
    {

        /// <summary>
        /// Null until SetarItem runs; PercentualReducaoCompraGovernamental then returns zero.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;
        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual decimal AliquotaIbsMunicipio { get; protected set; }
        public virtual decimal AliquotaIbs { get; protected set; }
        public virtual decimal AliquotaCbs { get; protected set; }
        public virtual decimal PercentualIcmsProgressivo { get; protected set; }
        public virtual decimal PercentualCreditoPresumidoIbs { get; protected set; }
        public virtual decimal PercentualCreditoPresumidoCbs { get; protected set; }
        public virtual PercentualRegular PercentualRegular { get; protected set; }
        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }

        /// <summary>
        /// Fixed at 100, so the calculation base is never reduced here.
        /// </summary>
        public virtual decimal PercentualBaseCalculo => 100;

        public virtual decimal ValorCreditoPresumidoIbs { get; protected set; }
        public virtual decimal ValorCreditoPresumidoCbs { get; protected set; }
        public virtual decimal ValorIbsMunicipio { get; protected set; }
        public virtual decimal ValorIbs { get; protected set; }
        public virtual decimal ValorCbs { get; protected set; }
        public virtual decimal AliquotaAdRemIbs { get; protected set; }
        public virtual decimal AliquotaAdRemCbs { get; protected set; }
        /// <summary>
        /// With no PercentualRegular, a zero rate is passed to CalculoService. The same applies to
        /// the two lines below.
        /// </summary>
        public virtual decimal ValorIbsRegular { get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualRegular != null ? PercentualRegular.AliquotaIbsUf : decimal.Zero); } }
        public virtual decimal ValorIbsRegularMunicipio { get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualRegular != null ? PercentualRegular.AliquotaIbsMunicipio : decimal.Zero); } }
        public virtual decimal ValorCbsRegular { get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualRegular != null ? PercentualRegular.AliquotaCbs : decimal.Zero); } }
        /// <summary>
        /// Returns the item's PercentualReducaoAliquota only when the item converts to
        /// IItemDocumentoFiscalSaida and VendaOrgaoGovernamental is true. Otherwise it returns
        /// zero, as it does when the reduction itself is null.
        /// </summary>
        public virtual decimal PercentualReducaoCompraGovernamental { get { return HelperObject.To<IItemDocumentoFiscalSaida>(Item)?.VendaOrgaoGovernamental == true ? HelperObject.To<IItemDocumentoFiscalSaida>(Item)?.PercentualReducaoAliquota ?? decimal.Zero : decimal.Zero; } }
        public virtual decimal PercentualReducaoAliquotaIbsMunicipio { get; protected set; }
        public virtual decimal PercentualReducaoAliquotaIbs { get; protected set; }
        public virtual decimal PercentualReducaoAliquotaCbs { get; protected set; }
        /// <summary>
        /// Example: AliquotaIbs 10 with a reduction of 20 gives 10 * (1 - 0.2) = 8. A zero
        /// reduction leaves the rate unchanged.
        /// </summary>
        public virtual decimal PercentualEfetivoIbs => AliquotaIbs * (1 - PercentualReducaoCompraGovernamental / 100);
        public virtual decimal PercentualEfetivoIbsMunicipio => AliquotaIbsMunicipio * (1 - PercentualReducaoCompraGovernamental / 100);
        public virtual decimal PercentualEfetivoCbs => AliquotaCbs * (1 - PercentualReducaoCompraGovernamental / 100);

        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            // The base class receives the item before the local reference used by the reduction
            // lookup is set.
            base.SetarItem(item);
            Item = item;
        }

        public PercentualSuspensaoDigitado()
        {
            // Only the destination operation flag is set to true; origin and intra-municipal are
            // false.
            IdTributacaoOperacaoDestino = true;
            IdTributacaoOperacaoOrigem = false;
            IdTributacaoOperacaoIntraMunicipio = false;
        }
    }
}
