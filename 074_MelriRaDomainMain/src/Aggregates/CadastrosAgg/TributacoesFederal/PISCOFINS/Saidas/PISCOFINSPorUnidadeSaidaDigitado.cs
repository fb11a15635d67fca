/*
 * Models an output PIS/COFINS entry charged per unit whose quantity, unit value and tax value are
 * all stored as entered, rather than derived from an item or a calculation. Every property has a
 * protected setter, and assembly code fills them through the internal static Definir helpers, each
 * casting its object argument to this class. Because Valor is kept independently, nothing here
 * keeps it equal to any product of Quantidade and ValorUnidade.
 */
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    public class PISCOFINSPorUnidadeSaidaDigitado : PISCOFINSSaida, IPISCOFINSPorUnidade, MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI.IValor, IPISCOFINSDigitado, IPISCOFINS, IGrupoPisCofinsQtde, IGrupoPisCofinsOutrQuantidade, IAbaterValorPisCofins
    {
        #region Construtor
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public PISCOFINSPorUnidadeSaidaDigitado()
        {
        }
        #endregion

        #region Propriedades
        public virtual decimal ValorUnidade { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] protected set; }

        public virtual decimal Quantidade { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Stored, unlike the computed Valor of PISCOFINSPorUnidadeSaida; within this class it
        /// changes only through DefinirValor.
        /// </summary>
        public virtual decimal Valor { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] protected set; }

        public virtual bool AbaterValorPisCofinsDoTotalLiquido { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] protected set; }

        public virtual TipoRetencaoPisCofins TipoRetencaoPisCofins { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] protected set; }
        #endregion


        #region Metodos
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void DefinirValorUnidade(object a, decimal value)
        {
            ((PISCOFINSPorUnidadeSaidaDigitado)a).ValorUnidade = value;
        }

        /// <summary>
        /// The argument must be a PISCOFINSPorUnidadeSaidaDigitado, or the cast throws
        /// InvalidCastException; the same holds for every Definir helper here.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void DefinirValor(object a, decimal value)
        {
            ((PISCOFINSPorUnidadeSaidaDigitado)a).Valor = value;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void DefinirQuantidade(object a, decimal value)
        {
            ((PISCOFINSPorUnidadeSaidaDigitado)a).Quantidade = value;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void DefinirAbaterValorPisCofinsDoTotalLiquido(object a, bool value)
        {
            ((PISCOFINSPorUnidadeSaidaDigitado)a).AbaterValorPisCofinsDoTotalLiquido = value;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void DefinirTipoRetencaoPisCofins(object a, MelriRa.Infrastructure.Crosscutting.Enum.TipoRetencaoPisCofins value)
        {
            ((PISCOFINSPorUnidadeSaidaDigitado)a).TipoRetencaoPisCofins = value;
        }

        /// <summary>
        /// Declared with new, so calls through this type bind here instead of to the PISCOFINSSaida
        /// helpers of the same name, which return the same values.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static new bool Verdadeiro()
        {
            return true;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static new bool Falso()
        {
            return false;
        }
        #endregion
    }
}
