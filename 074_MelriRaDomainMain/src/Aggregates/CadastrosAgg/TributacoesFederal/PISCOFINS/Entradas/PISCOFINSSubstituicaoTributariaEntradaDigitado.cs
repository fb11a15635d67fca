/*
 * Holds entry amounts for PIS/COFINS under tax substitution: base percentage, rate, base value and
 * value, plus a flag for deducting the amount from the net total and a withholding type.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas
{
    public class PISCOFINSSubstituicaoTributariaEntradaDigitado : PISCOFINSEntrada, IPISCOFINSSubstituicaoTributaria, IGrupoPisCofinsST, IAbaterValorPisCofins
    {
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal Percentual { get; protected set; }
        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        /// <summary>
        /// No subtraction is done in this class; it only stores the choice, exposed through
        /// IAbaterValorPisCofins.
        /// </summary>
        public virtual bool AbaterValorPisCofinsDoTotalLiquido { get; protected set; }
        public virtual TipoRetencaoPisCofins TipoRetencaoPisCofins { get; protected set; }

        public PISCOFINSSubstituicaoTributariaEntradaDigitado()
        {
            
        }
    }
}
