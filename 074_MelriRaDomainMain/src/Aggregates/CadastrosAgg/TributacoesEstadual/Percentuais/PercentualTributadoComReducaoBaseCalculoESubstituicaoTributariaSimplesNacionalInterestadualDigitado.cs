using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalInterestadualDigitado :
        PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalDigitado,
        IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {

        #region Properties

        //A partir de 2016 não existe mais fundo combate pobreza com base dupla, apenas Base Correcao.
        //Percentual de Fundo de combate a pobreza de acordo com a UF do destinatario. 
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

        //A partir de 2016 não existe mais fundo combate pobreza com base dupla, apenas Base Correcao.
        public virtual decimal BaseCalculoFundoCombatePobreza
        {
            get { return this.ValorBaseCalculo; }
        }

        //Regra: Situação de difal pelo remetente e fundo combate pobreza.
        //Valor da Base de Calculo utilizada na DifalPorFora, ValorBaseCalculoUFDestinatario e FundoCombatePobreza.
        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get
            {
                decimal multiplicacaoDaFormulaReducao;

                var formula = this.Item?.FormulaDifal;

                // With no formula, or with DifalPorFora, the destination base stays the item's own
                // base. Only other formulas gross it up.
                if (formula == null || formula.Is<DifalPorFora>())
                {
                    return this.ValorBaseCalculo;
                }

                multiplicacaoDaFormulaReducao = this.ValorBaseCalculo.CalcularValorImposto(this.PercentualICMSInterestadual);

                // Grosses the base up so the destination's internal rate is computed inside it:
                // (base - interstate tax) / (1 - internal% / 100). With base 1000, interstate 12%
                // and internal 18%: (1000 - 120) / 0.82 = 1073.17. An internal rate of 100 would
                // divide by zero.
                return HelperDecimal.ArredondarParaDuasCasasDecimais((this.ValorBaseCalculo - multiplicacaoDaFormulaReducao) / (decimal.One - (this.PercentualInterno / new decimal(100))));
            }
        }

        //Percentual do ICMS interestadual do item.
        public virtual decimal PercentualICMSInterestadual
        {
            get { return PercentualInterestadualService.ObterPercentualInterestadual(this.Item); }
        }

        //Percentual de partilha de acordo com a data do documento.
        public virtual decimal PercentualPartilha
        {
            // This reads Item without a null check, unlike the difal formula lookups.
            get { return PercentualInterestadualService.ObterPercentualPartilha(this.Item.DataHora); }
        }

        //Regra: Situação de difal pelo remetente e fundo combate pobreza.
        //Valor do ICMS do fundo de combate a pobreza.
        public virtual decimal ValorICMSFundoCombatePobreza
        {
            // Uses the plain base, the same value as BaseCalculoFundoCombatePobreza, not the
            // grossed-up destination base.
            get { return this.ValorBaseCalculo.CalcularValorImposto(this.PercentualFundoCombatePobreza); }
        }

        private decimal CalcularValorBaseReducao()
        {
            // A zero or negative internal rate means there is no difference to split, so both
            // state shares come out zero.
            if (this.PercentualInterno <= decimal.Zero)
            {
                return decimal.Zero;
            }

            var formula = this.Item?.FormulaDifal;

            if (formula == null || formula.Is<DifalPorFora>())
            {
                // The rate difference is applied straight to the base: 1000 at 18% - 12% gives 60.
                return this.ValorBaseCalculo.CalcularValorImposto(this.PercentualInterno - this.PercentualICMSInterestadual);
            }

            var valorImpostoInterestadual = this.ValorBaseCalculo.CalcularValorImposto(this.PercentualICMSInterestadual);

            // Internal tax on the grossed-up base minus interstate tax on the plain base. With the
            // figures above: 1073.17 * 18% - 120 = 73.17 before rounding.
            return this.ValorBaseCalculoUFDestinatario.CalcularValorImposto(this.PercentualInterno) - valorImpostoInterestadual;
        }

        //Regra: Situação de difal pelo remetente e fundo combate pobreza.
        //Valor do ICMS devido para a UFDestinatario.
        public virtual decimal ValorICMSUFDestinatario
        {
            get { return this.CalcularValorBaseReducao().CalcularValorImposto(this.PercentualPartilha); }
        }

        //Regra: Situação de difal pelo remetente e fundo combate pobreza.
        //Valor do ICMS devido para a UFRemetente.
        public virtual decimal ValorICMSUFRemetente
        {
            // The sending state gets the complement of the destination's share, so both shares add
            // up to the full difference, subject to rounding.
            get { return this.CalcularValorBaseReducao().CalcularValorImposto(100 - this.PercentualPartilha); }
        }

        #endregion
    }
}
