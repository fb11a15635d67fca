/*
 * Stores the values of an outbound PIS/COFINS substitution entry that has a revenue nature:
 * percentages, base and tax amounts, the NaturezaReceita, a flag about the net total, and a
 * withholding type.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.NaturezasReceita;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    public class PISCOFINSSubstituicaoTributariaComNaturezaReceitaSaidaDigitado : PISCOFINSSaida, IPISCOFINSSubstituicaoTributariaNaturezaReceita
    {
        /// <summary>
        /// Setters are protected, so only this class or a subclass can assign these values, and no
        /// method shown here does.
        /// </summary>
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal Percentual { get; protected set; }
        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual NaturezaReceita NaturezaReceita { get; protected set; }
        public virtual bool AbaterValorPisCofinsDoTotalLiquido { get; protected set; }
        public virtual TipoRetencaoPisCofins TipoRetencaoPisCofins { get; protected set; }

        /// <summary>
        /// Does nothing, so the decimals start at zero, the flag at false, and NaturezaReceita and
        /// TipoRetencaoPisCofins at their type defaults.
        /// </summary>
        public PISCOFINSSubstituicaoTributariaComNaturezaReceitaSaidaDigitado()
        {
        }
    }
}
