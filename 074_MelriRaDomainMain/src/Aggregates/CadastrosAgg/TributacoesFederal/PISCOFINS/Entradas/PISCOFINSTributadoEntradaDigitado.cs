/*
 * Holds entry amounts for taxed PIS/COFINS, with the same four amount members and interfaces as
 * the "other" entry variant but as a separate type.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas
{
    public class PISCOFINSTributadoEntradaDigitado : PISCOFINSEntrada, IPISCOFINSTributado, IGrupoPisCofinsAliq, IGrupoPisCofinsOutrPercentual
    {
        /// <summary>
        /// The setters are protected, so these values can be assigned only inside this class or a
        /// subclass.
        /// </summary>
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal Percentual { get; protected set; }
        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual decimal Valor { get; protected set; }

        public PISCOFINSTributadoEntradaDigitado()
        {
            
        }
    }
}
