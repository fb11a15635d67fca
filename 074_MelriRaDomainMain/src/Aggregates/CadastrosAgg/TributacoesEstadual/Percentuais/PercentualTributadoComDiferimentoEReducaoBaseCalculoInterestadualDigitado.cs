/*
 * Computes the interstate ICMS difference for an item with typed deferral and base-reduction
 * values, split between the destination and origin states, along with the poverty-fund tax. Every
 * property is recomputed on each read from ValorBaseCalculo, Item and the services, and nothing is
 * cached. The private ValorICMSInterestadual feeds both state shares.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
    using MelriRa.Domain.Main.Services.MovimentacoesSer;
    using MelriRa.Infrastructure.Crosscutting.Helper;
 

    public class PercentualTributadoComDiferimentoEReducaoBaseCalculoInterestadualDigitado : 
                PercentualTributadoComDiferimentoEReducaoBaseCalculoDigitado, 
                IPercentualInterestadual, 
                IPercentualInterno, 
                IPercentualFundoCombatePobreza
    {
        public virtual decimal BaseCalculoFundoCombatePobreza
        {
            // The fund uses the item's own base, not the destination-state base computed below.
            get { return this.ValorBaseCalculo; }
        }

        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

        public virtual decimal PercentualInterno { get; protected set; }

        public virtual decimal ValorBaseCalculoUFDestinatario 
        {
            get
            {
                var valorBaseCalculoParaCalcular = this.ValorBaseCalculo;
                var formulaDifal = this.Item?.FormulaDifal;
                // With no formula, or an outside-the-price formula, the base is used unchanged.
                if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
                    return valorBaseCalculoParaCalcular;

                var valorIcmsInterestadual = CalculoService.CalcularValorImposto(this.ValorBaseCalculo, this.PercentualICMSInterestadual);
                // Otherwise the origin tax is removed and the result is grossed up by the internal
                // rate. For example, a base of 1000, an interstate rate of 12, an internal rate of
                // 18 and an origin tax of 120 give (1000 − 120) / 0.82 = 1073.17.
                return HelperDecimal.ArredondarParaDuasCasasDecimais((valorBaseCalculoParaCalcular - valorIcmsInterestadual) / (1 - (this.PercentualInterno / 100)));
            }
        }

        public virtual decimal PercentualICMSInterestadual
        {
            get
            {
                var percentualInterestadual = PercentualInterestadualService.ObterPercentualInterestadual(this.Item);
                return percentualInterestadual;
            }
        }

        public virtual decimal PercentualPartilha
        {
            get
            {
                // Item is read without a null check here, so it must be set. The share percentage
                // depends on the document's date.
                var dataDocumento = this.Item.DataHora;
                var percentualPartilha = PercentualInterestadualService.ObterPercentualPartilha(dataDocumento);
                return percentualPartilha;
            }
        }

        public virtual decimal ValorICMSFundoCombatePobreza
        {
            get { return CalculoService.CalcularValorImposto(this.ValorBaseCalculo, this.PercentualFundoCombatePobreza); }
        }

        private decimal ValorICMSInterestadual
        {
            get
            {
                // A zero or negative internal rate returns zero before any service is called.
                if (this.PercentualInterno <= 0)
                    return decimal.Zero;

                var formulaDifal = this.Item?.FormulaDifal;
                // The rate difference is applied to the original base.
                if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
                    return CalculoService.CalcularValorImposto(this.ValorBaseCalculo, this.PercentualInterno - this.PercentualICMSInterestadual);

                // The destination tax uses the grossed-up base, but the origin tax uses the
                // original one.
                var valorIcmsDestino = CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno);
                var valorIcmsOrigem = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                return valorIcmsDestino - valorIcmsOrigem;
            }
        }
        public virtual decimal ValorICMSUFDestinatario 
        {
            get { return CalculoService.CalcularValorImposto(ValorICMSInterestadual, this.PercentualPartilha); }
        }

        public virtual decimal ValorICMSUFRemetente
        {
            // The origin state gets the remainder, so its percentage and the destination's add up
            // to 100.
            get { return CalculoService.CalcularValorImposto(ValorICMSInterestadual, (100 - this.PercentualPartilha)); }
        }
    }
}
