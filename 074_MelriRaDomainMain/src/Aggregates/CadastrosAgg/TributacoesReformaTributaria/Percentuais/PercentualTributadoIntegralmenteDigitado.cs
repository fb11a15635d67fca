/*
 * Holds the typed-in IBS, municipal IBS and CBS rates, presumed-credit percentages and computed
 * values for a fully taxed item, and derives effective rates from them. SetarItem stores the
 * document item. The government-purchase reduction reads that item and feeds the three
 * effective-rate properties, so those rates depend on SetarItem having been called first.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualTributadoIntegralmenteDigitado : PercentualReformaTributaria, IGrupoIbsCbs000,
        IPercentualReducaoAliquota
    {
        /// <summary>
        /// Assigned only in SetarItem; read when the government-purchase reduction is computed.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            // The base class gets the item first, so its own handling runs before this class keeps
            // its copy.
            base.SetarItem(item);
            Item = item;
        }

        public virtual decimal AliquotaIbsMunicipio { get; protected set; }

        public virtual decimal AliquotaIbs { get; protected set; }

        public virtual decimal AliquotaCbs { get; protected set; }

        public virtual decimal PercentualIcmsProgressivo { get; protected set; }

        public virtual decimal PercentualCreditoPresumidoIbs { get; protected set; }

        public virtual decimal PercentualCreditoPresumidoCbs { get; protected set; }

        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }

        public virtual decimal ValorBaseCalculo { get; protected set; }

        public virtual decimal ValorIbs { get; protected set; }

        public virtual decimal ValorIbsMunicipio { get; protected set; }

        public virtual decimal ValorCbs { get; protected set; }

        public virtual decimal ValorCreditoPresumidoIbs { get; protected set; }

        public virtual decimal ValorCreditoPresumidoCbs { get; protected set; }

        /// <summary>
        /// Fixed at 100: a fully taxed item keeps its whole calculation base.
        /// </summary>
        public virtual decimal PercentualBaseCalculo => 100;

        public virtual decimal PercentualReducaoCompraGovernamental
        {
            get
            {
                var item = Item.To<IItemDocumentoFiscalSaida>();
                // The `== true` test also covers a conversion that yields null, so any item that
                // is not an outgoing fiscal item, or not a sale to a government body, gives 0.
                return item?.VendaOrgaoGovernamental == true ? (item.PercentualReducaoAliquota) : 0;
            }
        }
        public virtual decimal PercentualReducaoAliquotaIbsMunicipio { get; protected set; }

        public virtual decimal PercentualReducaoAliquotaIbs { get; protected set; }

        public virtual decimal PercentualReducaoAliquotaCbs { get; protected set; }

        /// <summary>
        /// With AliquotaIbs 10 and a reduction of 40, the result is 10 × (1 − 0.4) = 6. With no
        /// reduction, it equals AliquotaIbs.
        /// </summary>
        public virtual decimal PercentualEfetivoIbs => AliquotaIbs * (1 - (PercentualReducaoCompraGovernamental / 100));
        public virtual decimal PercentualEfetivoIbsMunicipio => AliquotaIbsMunicipio * (1 - (PercentualReducaoCompraGovernamental / 100));
        public virtual decimal PercentualEfetivoCbs => AliquotaCbs * (1 - (PercentualReducaoCompraGovernamental / 100));
    }
}
