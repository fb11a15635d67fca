/*
 * Abstract base for output PIS/COFINS entries that adds to PISCOFINS only an empty constructor and
 * internal static helpers. These helpers supply the invalid-value message, reflect a type and a
 * member name, format with two values and assert that a condition is true. Derived classes such as
 * PISCOFINSPorUnidadeSaida hide some of them with new.
 */
using System.Runtime.CompilerServices;
using System.Reflection;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    public abstract class PISCOFINSSaida : PISCOFINS

    {
        #region Construtores
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public PISCOFINSSaida()
        {
        }
        #endregion

        #region Metodos
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object ObterMensagemInvalido()
        {
            return Resources.Messages.exception_Invalido;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static System.Type ObterTipo(object a)
        {
            return a.GetType();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object ObterNome(object a)
        {
            // The argument must be a MemberInfo, such as a PropertyInfo, or the cast throws.
            return ((MemberInfo)a).Name;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object Formatar(object a, object b, object c)
        {
            return string.Format((string)a, b, c);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void VerificarVerdadeiro(bool a, object b)
        {
            // Forwards to AssertionConcern.AssertArgumentTrue, with the message argument cast to
            // string.
            AssertionConcern.AssertArgumentTrue(a, (string)b);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static bool Verdadeiro()
        {
            return true;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static bool Falso()
        {
            return false;
        }
        #endregion
    }
}
