/*
 * Stores IBS and CBS amounts to be transferred as plain values rather than calculating them. It
 * derives a calculation base and reduction percentages from the document item bound through
 * SetarItem. The base goes to CalculoService with the item's reform-tax base amount and a fixed
 * 100 percent. The government-purchase reduction comes from the item only when it converts to an
 * outgoing fiscal document item flagged as a sale to a government body.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.ComponentModel.DataAnnotations.Schema;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualTransferenciaCredito : PercentualReformaTributaria, IGrupoIbsCbs800, IPercentualReformaTributariaDigitado, IPercentualReformaTributaria, IPercentualTransferenciaCredito, IPercentualReducaoAliquota
    {
        protected IItemDocumentoAuxiliar Item;

        public virtual decimal ValorBaseCalculo => CalculoService.CalcularBaseCalculoImposto(Item?.ValorParaCalculoBaseImpostoReformaTributaria ?? decimal.Zero, PercentualBaseCalculo);
        public virtual decimal PercentualBaseCalculo => 100;
        public virtual decimal PercentualReducaoAliquotaIbs => decimal.Zero;
        public virtual decimal PercentualReducaoAliquotaCbs => decimal.Zero;
        public virtual decimal PercentualReducaoAliquotaIbsMunicipio => decimal.Zero;
        /// <summary>
        /// Because ?? binds tighter than ?:, the condition is the flag or false. Example: a
        /// government sale with PercentualReducaoAliquota 40 yields 40, while a non-government
        /// sale, an item of another type, or no item yields 0.
        /// </summary>
        public virtual decimal PercentualReducaoCompraGovernamental => (HelperObject.To<IItemDocumentoFiscalSaida>(Item)?.VendaOrgaoGovernamental ?? false ? HelperObject.To<IItemDocumentoFiscalSaida>(Item)?.PercentualReducaoAliquota ?? decimal.Zero : decimal.Zero);
        /// <summary>
        /// The reduction scales a zero base rate, so the result is zero for any reduction, for
        /// example 0 × (1 − 40/100) = 0; the municipal and CBS versions below do the same.
        /// </summary>
        public virtual decimal PercentualEfetivoIbs => decimal.Zero * (decimal.One - (PercentualReducaoCompraGovernamental / 100));
        public virtual decimal PercentualEfetivoIbsMunicipio => decimal.Zero * (decimal.One - (PercentualReducaoCompraGovernamental / 100));
        public virtual decimal PercentualEfetivoCbs => decimal.Zero * (decimal.One - (PercentualReducaoCompraGovernamental / 100));

        /// <summary>
        /// Set through the protected setter only; no item data is used to fill it.
        /// </summary>
        public virtual decimal ValorIbsASerTransferido { get; protected set; }
        public virtual decimal ValorCbsASerTransferido { get; protected set; }

        public override string ToString()
        {
            return $"{base.ToString()}";
        }

        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            base.SetarItem(item);
            Item = item;
        }

        public PercentualTransferenciaCredito()
        {
            //Construtor default para Framework Entity
            GerarEventoCriacaoEntidade(this);
        }
    }
}
