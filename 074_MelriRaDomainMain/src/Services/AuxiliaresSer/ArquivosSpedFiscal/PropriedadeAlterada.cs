/*
 * Pairs two strings, NumeroDoCampo and DadoAnterior, in a mutable value type.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    /// <summary>
    /// Assignment copies the struct, so setting a property on a copy leaves the original unchanged;
    /// default instances hold null in both.
    /// </summary>
    public struct PropriedadeAlterada
    {
        private string numeroDoCampo;
        private string dadoAnterior;

        public string NumeroDoCampo
        {
            // NoInlining stops the JIT inlining these accessors.
            [MethodImpl(MethodImplOptions.NoInlining)]get
            {
                return numeroDoCampo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]set
            {
                numeroDoCampo = value;
            }
        }

        public string DadoAnterior
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get
            {
                return dadoAnterior;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]set
            {
                dadoAnterior = value;
            }
        }
    }
}
