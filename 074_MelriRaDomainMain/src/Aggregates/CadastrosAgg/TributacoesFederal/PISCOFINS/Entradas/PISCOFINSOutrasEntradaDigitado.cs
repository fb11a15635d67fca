/*
 * Holds the entry amounts for the "other" situation: base-calculation percentage, rate, base value
 * and tax value, exposed through the rate-group interfaces.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas
{
    public class PISCOFINSOutrasEntradaDigitado : PISCOFINSEntrada, IPISCOFINSTributado, IGrupoPisCofinsAliq, IGrupoPisCofinsOutrPercentual
    {
        /// <summary>
        /// The setters are protected, so only this class or a subclass can assign these amounts.
        /// </summary>
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal Percentual { get; protected set; }
        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual decimal Valor { get; protected set; }

        public PISCOFINSOutrasEntradaDigitado()
        {
            
        }
    }
}
