/*
 * Models a taxed PIS/COFINS output entry whose rate, base and amount are stored values rather than
 * derived from an item. It implements the same taxed interface as the computed variant plus
 * IPISCOFINSDigitado, but has no ICMS or freight deduction flags.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    public class PISCOFINSTributadoSaidaDigitado : PISCOFINSSaida, IPISCOFINSTributado, IPISCOFINSDigitado
    {
        #region Construtores
        public PISCOFINSTributadoSaidaDigitado()
        {

        }
        #endregion Construtores

        #region Propriedades
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal Percentual { get; protected set; }
        /// <summary>
        /// Unlike the computed variant, these hold whatever was assigned; nothing in this class
        /// sets or validates them, so they are zero after the parameterless constructor.
        /// </summary>
        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual bool AbaterValorPisCofinsDoTotalLiquido { get; protected set; }
        public virtual TipoRetencaoPisCofins TipoRetencaoPisCofins { get; protected set; }
        #endregion Propriedades
    }
}
