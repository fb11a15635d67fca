/*
 * Holds PIS/COFINS "outros" figures as plain stored values: the base-calculation percentage, the
 * rate, the base amount, the tax amount, the net-total deduction flag and the withholding type.
 * Every setter is protected, so these values can only be assigned from within the class hierarchy.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    public class PISCOFINSOutrosDigitado : PISCOFINS, IPISCOFINSTributado, IPISCOFINSDigitado, Saidas.IAbaterValorPisCofins,
                                            Saidas.IGrupoPisCofinsOutrPercentual, Entradas.IGrupoPisCofinsAliq
    {
        #region Propriedades

        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal Percentual { get; protected set; }

        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual decimal Valor { get; protected set; }

        public virtual bool AbaterValorPisCofinsDoTotalLiquido { get; protected set; }
        public virtual TipoRetencaoPisCofins TipoRetencaoPisCofins { get; protected set; }

        #endregion Propriedades


        /// <summary>
        /// Assigns nothing, so every value starts at its default (zero, false or the default enum
        /// member).
        /// </summary>
        public PISCOFINSOutrosDigitado() { }

    }
}
