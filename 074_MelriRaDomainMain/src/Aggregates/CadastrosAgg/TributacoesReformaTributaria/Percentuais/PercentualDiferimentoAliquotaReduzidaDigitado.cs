/*
 * Holds typed-in IBS, municipal IBS and CBS rates, reduction, deferral and presumed-credit
 * percentages, and their values for one document item. Effective rates are derived on each read
 * from the base rate, its own reduction and a reduction for sales to government bodies. That
 * government reduction reads the item stored by SetarItem, so it stays 0 until an item has been
 * set.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualDiferimentoAliquotaReduzidaDigitado : PercentualReformaTributaria, IGrupoIbsCbs515
    {
        public virtual decimal AliquotaIbs { get; protected set; }

        public virtual decimal AliquotaIbsMunicipio { get; protected set; }

        public virtual decimal AliquotaCbs { get; protected set; }

        public virtual decimal PercentualIcmsProgressivo { get; protected set; }

        public virtual decimal PercentualDiferimentoIbs { get; protected set; }

        public virtual decimal PercentualDiferimentoCbs { get; protected set; }

        public virtual decimal PercentualDiferimentoIbsMunicipio { get; protected set; }

        public virtual decimal PercentualCreditoPresumidoIbs { get; protected set; }

        public virtual decimal PercentualCreditoPresumidoCbs { get; protected set; }

        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }

        public virtual decimal ValorBaseCalculo { get; protected set; }

        public virtual decimal ValorIbs { get; protected set; }

        public virtual decimal ValorIbsMunicipio { get; protected set; }

        public virtual decimal ValorCbs { get; protected set; }

        public virtual decimal ValorDiferimentoIbs { get; protected set; }

        public virtual decimal ValorDiferimentoIbsMunicipio { get; protected set; }

        public virtual decimal ValorDiferimentoCbs { get; protected set; }

        public virtual decimal ValorCreditoPresumidoIbs { get; protected set; }

        public virtual decimal ValorCreditoPresumidoCbs { get; protected set; }

        public virtual decimal PercentualReducaoAliquotaIbs { get; protected set; }

        public virtual decimal PercentualReducaoAliquotaIbsMunicipio { get; protected set; }

        public virtual decimal PercentualReducaoAliquotaCbs { get; protected set; }

        /// <summary>
        /// Assigned only in SetarItem and read only by PercentualReducaoCompraGovernamental.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;

        /// <summary>
        /// Always 100 here, regardless of the item.
        /// </summary>
        public virtual decimal PercentualBaseCalculo => 100;

        /// <summary>
        /// Uses the item's PercentualReducaoAliquota only when it converts to an output-document
        /// item with VendaOrgaoGovernamental true; a null conversion, a false flag or a missing
        /// percentage gives 0.
        /// </summary>
        public virtual decimal PercentualReducaoCompraGovernamental =>
            HelperObject.To<IItemDocumentoFiscalSaida>(Item)?.VendaOrgaoGovernamental == true
                ? HelperObject.To<IItemDocumentoFiscalSaida>(Item)?.PercentualReducaoAliquota ?? 0
                : 0;

        /// <summary>
        /// Both reductions are applied in sequence, not summed; for example, a rate of 10 with a
        /// 60% reduction and a 20% government reduction gives 10 × 0.4 × 0.8 = 3.2.
        /// </summary>
        public virtual decimal PercentualEfetivoIbs => ((AliquotaIbs * (1 - (PercentualReducaoAliquotaIbs / 100))) * (1 - (PercentualReducaoCompraGovernamental / 100)));

        public virtual decimal PercentualEfetivoIbsMunicipio => ((AliquotaIbsMunicipio * (1 - (PercentualReducaoAliquotaIbsMunicipio / 100))) * (1 - (PercentualReducaoCompraGovernamental / 100)));

        public virtual decimal PercentualEfetivoCbs => ((AliquotaCbs * (1 - (PercentualReducaoAliquotaCbs / 100))) * (1 - (PercentualReducaoCompraGovernamental / 100)));
        
        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            base.SetarItem(item);
            // Keeps the item after the base class handles it, so the government reduction can be
            // computed from it later.
            this.Item = item;
        }
    }
}
