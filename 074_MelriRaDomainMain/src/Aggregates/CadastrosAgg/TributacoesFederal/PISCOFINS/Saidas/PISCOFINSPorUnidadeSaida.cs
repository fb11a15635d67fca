/*
 * Models an output PIS/COFINS entry charged per unit. The quantity is not stored here but read
 * from the attached item held in the inherited _item field. The tax value is derived on every read
 * by passing that quantity and the stored ValorUnidade to CalculoService. ValorUnidade,
 * AbaterValorPisCofinsDoTotalLiquido and TipoRetencaoPisCofins have protected setters, so other
 * code in the assembly assigns them through the internal static Definir helpers, which cast their
 * object argument to this class. Several static helpers are declared with new and hide the
 * same-named helpers of PISCOFINSSaida when called through this type.
 */
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Reflection;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    public class PISCOFINSPorUnidadeSaida : PISCOFINSSaida, IPISCOFINSPorUnidade, MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI.IValor, IGrupoPisCofinsQtde, IGrupoPisCofinsOutrQuantidade, IAbaterValorPisCofins
    {
        #region Construtores
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public PISCOFINSPorUnidadeSaida()
        {
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// Read from the item on every access, so it follows changes to the item's quantity; it
        /// requires _item to be set, because the value is taken from the item cast to IItem with no
        /// fallback.
        /// </summary>
        public virtual decimal Quantidade
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return ObterQuantidadeItem(_item);
            }
        }

        public virtual decimal ValorUnidade { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] protected set; }

        public virtual decimal Valor
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // A missing item counts as quantity zero rather than being read; for example, an
                // item quantity of 10 with ValorUnidade 0.5 passes (10, 0.5) to the service, while
                // no item passes (0, 0.5).
                return CalcularValorImpostoUnidade((_item != null ? ObterQuantidadeItem(_item) : decimal.Zero), ObterValorUnidade(this));
            }
        }

        public virtual bool AbaterValorPisCofinsDoTotalLiquido { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] protected set; }

        public virtual TipoRetencaoPisCofins TipoRetencaoPisCofins { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] protected set; }
        #endregion


        #region Métodos

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static bool MenorOuIgual(decimal a, decimal b)
        {
            return a <= b;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static new object ObterMensagemInvalido()
        {
            return Resources.Messages.exception_Invalido;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static new System.Type ObterTipo(object a)
        {
            return a.GetType();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static new object ObterNome(object a)
        {
            return ((MemberInfo)a).Name;
        }

        /// <summary>
        /// The first argument is cast to string and used as the format pattern, filled with exactly
        /// two values; a non-string pattern fails at the cast.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static new object Formatar(object a, object b, object c)
        {
            return string.Format((string)a, b, c);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void VerificarFalso(bool a, object b)
        {
            AssertionConcern.AssertArgumentFalse(a, (string)b);
        }
        /// <summary>
        /// Lets assembly code set the protected ValorUnidade; the argument must be a
        /// PISCOFINSPorUnidadeSaida or the cast throws, and the new value feeds into Valor on its
        /// next read.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void DefinirValorUnidade(object a, decimal value)
        {
            ((PISCOFINSPorUnidadeSaida)a).ValorUnidade = value;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void DefinirAbaterValorPisCofinsDoTotalLiquido(object a, bool value)
        {
            ((PISCOFINSPorUnidadeSaida)a).AbaterValorPisCofinsDoTotalLiquido = value;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void DefinirTipoRetencaoPisCofins(object a, MelriRa.Infrastructure.Crosscutting.Enum.TipoRetencaoPisCofins value)
        {
            ((PISCOFINSPorUnidadeSaida)a).TipoRetencaoPisCofins = value;
        }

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

        /// <summary>
        /// Casts to IItem, so the argument must implement that interface; both Quantidade and Valor
        /// read the item quantity through this method.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static decimal ObterQuantidadeItem(object a)
        {
            return ((IItem)a).Quantidade;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static decimal ObterValorUnidade(object a)
        {
            return ((PISCOFINSPorUnidadeSaida)a).ValorUnidade;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static decimal CalcularValorImpostoUnidade(decimal quantidade, decimal valorImpostoUnidade)
        {
            return CalculoService.CalcularValorImpostoUnidade(quantidade, valorImpostoUnidade);
        }
        #endregion
    }
}
