/*
 * Computes IBS, municipal IBS and CBS amounts for one document item under a deferral with reduced
 * rates. The base comes from the item's reform-tax value at a fixed 100% base percentage, and it
 * is 0 until SetarItem supplies an item. Each effective rate is the stored rate cut by its own
 * reduction and by a government-purchase reduction. Each tax value is the tax at that rate minus
 * its deferred part. Presumed-credit values are derived from those tax values, but only when a
 * classification lookup allows them.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    /// <summary>
    /// Rates and percentages are held in percent units, so 12.5 means 12.5%. Every derived value
    /// divides them by 100.
    /// </summary>
    public class PercentualDiferimentoAliquotaReduzida : PercentualReformaTributaria, IGrupoIbsCbs515
    {
        public virtual Decimal AliquotaIbs { get; protected set; }
        public virtual Decimal AliquotaCbs { get; protected set; }
        public virtual Decimal PercentualIcmsProgressivo { get; protected set; }
        public virtual Decimal PercentualDiferimentoIbs { get; protected set; }
        public virtual Decimal PercentualDiferimentoCbs { get; protected set; }
        public virtual Decimal PercentualCreditoPresumidoIbs { get; protected set; }
        public virtual Decimal PercentualCreditoPresumidoCbs { get; protected set; }
        public virtual Decimal AliquotaIbsMunicipio { get; protected set; }
        public virtual Decimal PercentualDiferimentoIbsMunicipio { get; protected set; }
        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }
        public virtual Decimal PercentualReducaoAliquotaIbs { get; protected set; }
        public virtual Decimal PercentualReducaoAliquotaIbsMunicipio { get; protected set; }
        public virtual Decimal PercentualReducaoAliquotaCbs { get; protected set; }
        /// <summary>
        /// Assigned only through SetarItem and null until then; all value properties read through
        /// it.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;

        public virtual Decimal ValorBaseCalculo
        {
            get
            {
                // Without an item the base is computed from 0 rather than throwing.
                var valor = ((this.Item is null) ? 
                    0m : 
                    this.Item.ValorParaCalculoBaseImpostoReformaTributaria);
                return CalculoService.CalcularBaseCalculoImposto(valor, 
                    this.PercentualBaseCalculo);
            }
        }
        /// <summary>
        /// The full tax at the effective rate minus the deferred portion, so this is the amount not
        /// deferred. ValorCbs and ValorIbsMunicipio follow the same pattern.
        /// </summary>
        public virtual Decimal ValorIbs => 
            CalculoService.CalcularValorImposto(this.ValorBaseCalculo, 
                this.PercentualEfetivoIbs) - this.ValorDiferimentoIbs;
        public virtual Decimal ValorCbs => 
            CalculoService.CalcularValorImposto(this.ValorBaseCalculo, 
                this.PercentualEfetivoCbs) - this.ValorDiferimentoCbs;
        public virtual Decimal ValorIbsMunicipio => 
            CalculoService.CalcularValorImposto(this.ValorBaseCalculo, 
                this.PercentualEfetivoIbsMunicipio) - this.ValorDiferimentoIbsMunicipio;
        /// <summary>
        /// Fixed at 100, so the item value is passed to CalcularBaseCalculoImposto with no base
        /// reduction.
        /// </summary>
        public virtual Decimal PercentualBaseCalculo => 
            100m;
        /// <summary>
        /// Base times effective rate times deferral share, then rounded by the two-decimal helper.
        /// Example: base 1000, effective rate 4 and deferral 50 give 1000 × 0.04 × 0.5 = 20.00.
        /// </summary>
        public virtual Decimal ValorDiferimentoIbs => 
            HelperDecimal.ArredondarParaDuasCasasDecimais(
                this.ValorBaseCalculo * 
                    (this.PercentualEfetivoIbs / 100)
                * (this.PercentualDiferimentoIbs / 100));
        public virtual Decimal ValorDiferimentoIbsMunicipio => 
            HelperDecimal.ArredondarParaDuasCasasDecimais(
                this.ValorBaseCalculo * 
                    (this.PercentualEfetivoIbsMunicipio / 100)
                * (this.PercentualDiferimentoIbsMunicipio / 100));
        public virtual Decimal ValorDiferimentoCbs => 
            HelperDecimal.ArredondarParaDuasCasasDecimais(
                this.ValorBaseCalculo * 
                    (this.PercentualEfetivoCbs / 100)
                * (this.PercentualDiferimentoCbs / 100));
        public virtual Decimal ValorCreditoPresumidoIbs
        {
            get
            {
                // A zero or negative credit percentage skips the lookup and yields 0.
                if (this.PercentualCreditoPresumidoIbs > 0)
                {
                    // A new repository is created and queried on every read of this property.
                    var repository = new ClassificacaoTributariaIbsCbsValueObjectRepository();
                    // A missing SituacaoTributaria or classification is looked up with code 0.
                    var classificacao = repository.ObterClassificacao(
                       this.SituacaoTributaria?.Codigo ?? 0,
                        this.ClassificacaoTributariaIbsCbs?.Codigo ?? 0                   
                    );

                    // A null classification or a false visibility flag falls through to 0.
                    if (classificacao?.ObterPercentuaisCreditoPresumidoVisivel ?? false)
                    {
                        // The credit base adds the state and municipal IBS values, each already
                        // net of deferral.
                        var valorIbs = this.ValorIbs + this.ValorIbsMunicipio;
                        // Multiplies by the complement of the percentage. Example: 100 with 20%
                        // gives 100 × 0.8 = 80.00, rounded away from zero at the midpoint.
                        return Math.Round((valorIbs) * (1 - (this.PercentualCreditoPresumidoIbs / 100)), 2, MidpointRounding.AwayFromZero);
                    }
                }

                return 0m;
            }
        }
        public virtual Decimal ValorCreditoPresumidoCbs
        {
            get
            {
                if (this.PercentualCreditoPresumidoCbs > 0)
                {
                    var repository = new ClassificacaoTributariaIbsCbsValueObjectRepository();
                    var classificacao = repository.ObterClassificacao(
                       this.SituacaoTributaria?.Codigo ?? 0,
                        this.ClassificacaoTributariaIbsCbs?.Codigo ?? 0                   
                    );

                    if (classificacao?.ObterPercentuaisCreditoPresumidoVisivel ?? false)
                    {
                        // The CBS credit uses only the CBS value, with the same visibility rule as
                        // the IBS credit.
                        var valorCbs = this.ValorCbs;
                        return Math.Round((valorCbs) * (1 - (this.PercentualCreditoPresumidoCbs / 100)), 2, MidpointRounding.AwayFromZero);
                    }
                }

                return 0m;
            }
        }
        /// <summary>
        /// The ?? binds before ?:. The reduction applies only when the item converts to
        /// IItemDocumentoFiscalSaida and VendaOrgaoGovernamental is true; otherwise it is 0.
        /// </summary>
        public virtual Decimal PercentualReducaoCompraGovernamental =>
            HelperObject.To<IItemDocumentoFiscalSaida>(this.Item)?.VendaOrgaoGovernamental ?? false ? 
            HelperObject.To<IItemDocumentoFiscalSaida>(this.Item)?.PercentualReducaoAliquota ?? 0m : 0m;
        /// <summary>
        /// The two reductions multiply rather than add. Example: rate 10, reduction 60 and
        /// government reduction 0 give 10 × 0.4 × 1 = 4.
        /// </summary>
        public virtual Decimal PercentualEfetivoIbs =>
            this.AliquotaIbs * (1 - (this.PercentualReducaoAliquotaIbs / 100)) * (1 - (this.PercentualReducaoCompraGovernamental / 100));
        public virtual Decimal PercentualEfetivoIbsMunicipio =>
            this.AliquotaIbsMunicipio * (1 - (this.PercentualReducaoAliquotaIbsMunicipio / 100)) * (1 - (this.PercentualReducaoCompraGovernamental / 100));
        public virtual Decimal PercentualEfetivoCbs =>
            this.AliquotaCbs * (1 - (this.PercentualReducaoAliquotaCbs / 100)) * (1 - (this.PercentualReducaoCompraGovernamental / 100));
        public override string ToString()
        {
            return String.Format("{0}", base.ToString());
        }
        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            // The base class gets the item first; the local copy then feeds ValorBaseCalculo and
            // the government-purchase check.
            base.SetarItem(item);
            this.Item = item;
        }
    }
}
