/*
 * Supplies per-item IBS and CBS figures for single-phase taxation, where amounts come from fixed
 * per-unit rates rather than from a percentage of value. SetarItem stores the document item, and
 * ValorBaseCalculo reads that item's taxed quantity. Each monofásico value passes that quantity
 * and one of the protected-set rates to CalculoService. The deferred values are built from the
 * plain monofásico values, so they depend on the same item and rates. Reduction percentages are
 * fixed at zero, and the base percentage is fixed at 100.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualTributadoMonofasico : PercentualReformaTributaria,
        IGrupoIbsCbs620,
        IPercentualReformaTributariaDigitado,
        IPercentualReformaTributaria,
        IPercentualEstornoCredito,
        IPercentualReducaoAliquota,
        IPercentualMonofasico,
        IPercentualAdRem
    {
        /// <summary>
        /// Null until SetarItem runs. The base-calculation and government-purchase properties read
        /// it.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;

        /// <summary>
        /// Rates can only be set from within the class hierarchy. The three IBS/CBS pairs cover the
        /// normal, subject-to-retention and previously-retained cases, and each rate feeds the
        /// matching Valor property below.
        /// </summary>
        public virtual decimal AliquotaAdRemIbs { get; protected set; }
        public virtual decimal AliquotaAdRemCbs { get; protected set; }

        public virtual decimal AliquotaAdRemIbsSujeitoRetencao { get; protected set; }
        public virtual decimal AliquotaAdRemCbsSujeitoRetencao { get; protected set; }

        public virtual decimal AliquotaAdRemIbsRetidoAnteriormente { get; protected set; }
        public virtual decimal AliquotaAdRemCbsRetidoAnteriormente { get; protected set; }

        public virtual decimal PercentualDiferimentoImpostoMonofasicoIbs { get; protected set; }
        public virtual decimal PercentualDiferimentoImpostoMonofasicoCbs { get; protected set; }

        /// <summary>
        /// Recomputed on every read from the current quantity and rate, so nothing is cached.
        /// </summary>
        public virtual decimal ValorIbsMonofasico => Services.MovimentacoesSer.CalculoService.CalcularValorImpostoUnidade(ValorBaseCalculo, AliquotaAdRemIbs);
        public virtual decimal ValorCbsMonofasico => Services.MovimentacoesSer.CalculoService.CalcularValorImpostoUnidade(ValorBaseCalculo, AliquotaAdRemCbs);

        public virtual decimal ValorIbsMonofasicoSujeitoRetencao => Services.MovimentacoesSer.CalculoService.CalcularValorImpostoUnidade(ValorBaseCalculo, AliquotaAdRemIbsSujeitoRetencao);
        public virtual decimal ValorCbsMonofasicoSujeitoRetencao => Services.MovimentacoesSer.CalculoService.CalcularValorImpostoUnidade(ValorBaseCalculo, AliquotaAdRemCbsSujeitoRetencao);

        public virtual decimal ValorIbsMonofasicoRetido => Services.MovimentacoesSer.CalculoService.CalcularValorImpostoUnidade(ValorBaseCalculo, AliquotaAdRemIbsRetidoAnteriormente);
        public virtual decimal ValorCbsMonofasicoRetido => Services.MovimentacoesSer.CalculoService.CalcularValorImpostoUnidade(ValorBaseCalculo, AliquotaAdRemCbsRetidoAnteriormente);

        /// <summary>
        /// Applies the deferral percentage to ValorIbsMonofasico, so the deferred amount comes from
        /// the unit-based value rather than from the quantity directly.
        /// </summary>
        public virtual decimal ValorIbsMonofasicoDiferido => Services.MovimentacoesSer.CalculoService.CalcularValorImposto(ValorIbsMonofasico, PercentualDiferimentoImpostoMonofasicoIbs);
        public virtual decimal ValorCbsMonofasicoDiferido => Services.MovimentacoesSer.CalculoService.CalcularValorImposto(ValorCbsMonofasico, PercentualDiferimentoImpostoMonofasicoCbs);

        public virtual decimal ValorBaseCalculo
        {
            get
            {
                // With no item the base is 0, so every unit-based value above is computed from a
                // zero quantity.
                var item = Item;
                if (item == null)
                    return 0;
                return item.QuantidadeTributada;
            }
        }
        public virtual decimal PercentualBaseCalculo => 100;

        public virtual decimal PercentualReducaoAliquotaIbs => 0;
        public virtual decimal PercentualReducaoAliquotaCbs => 0;
        public virtual decimal PercentualReducaoAliquotaIbsMunicipio => 0;

        public virtual decimal PercentualReducaoCompraGovernamental
        {
            get
            {
                // Only a sales-document item flagged as a government sale yields its
                // PercentualReducaoAliquota. Any other item, or a missing percentage, gives 0.
                if (Item.To<IItemDocumentoFiscalSaida>()?.VendaOrgaoGovernamental == true)
                    return Item.To<IItemDocumentoFiscalSaida>()?.PercentualReducaoAliquota ?? 0;
                else
                    return 0;
            }
        }

        /// <summary>
        /// The trailing factor of 0 makes each effective percentage 0 whatever the government
        /// reduction is. For example, a reduction of 40 gives (1 - 0.4) * 0 = 0.
        /// </summary>
        public virtual decimal PercentualEfetivoIbs => (1 - (PercentualReducaoCompraGovernamental / 100)) * 0;
        public virtual decimal PercentualEfetivoIbsMunicipio => (1 - (PercentualReducaoCompraGovernamental / 100)) * 0;
        public virtual decimal PercentualEfetivoCbs => (1 - (PercentualReducaoCompraGovernamental / 100)) * 0;

        public override string ToString()
            => string.Format("{0}", base.ToString());

        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            // The base class also receives the item. This class keeps its own reference because
            // its computed properties read Item.
            base.SetarItem(item);
            Item = item;
        }

    }
}
