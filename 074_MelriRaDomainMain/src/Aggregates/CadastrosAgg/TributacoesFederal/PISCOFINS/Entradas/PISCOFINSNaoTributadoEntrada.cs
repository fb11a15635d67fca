/*
 * Models a non-taxed entry whose percentage, base percentage, value and base value are fixed at
 * zero, so any reader using the rate-group interfaces always gets zero amounts.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas
{
    public class PISCOFINSNaoTributadoEntrada : PISCOFINSEntrada, IPISCOFINSDigitado, IPISCOFINS, IGrupoPisCofinsOutrPercentual
    {
        /// <summary>
        /// Only a non-taxed CST type is accepted here, which keeps this zero-amount type from being
        /// paired with a taxed situation code.
        /// </summary>
        public PISCOFINSNaoTributadoEntrada(ICSTPISCOFINSNaoTributado cstPisCofins)
            : base(cstPisCofins)
        {
            
        }

        /// <summary>
        /// These getters have no backing state, so a subclass must override them to report anything
        /// other than zero.
        /// </summary>
        public virtual decimal Percentual { get { return decimal.Zero; } }
        public virtual decimal PercentualBaseCalculo { get { return decimal.Zero; } }
        public virtual decimal Valor { get { return decimal.Zero; } }
        public virtual decimal ValorBaseCalculo { get { return decimal.Zero; } }

        public PISCOFINSNaoTributadoEntrada()
        {
            
        }
    }
}
