/*
 * Defines an integer setting for including pending installments that fall due within a given
 * count, passing the value and a fixed title to Inteiro.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{

    public class ConsiderarParcelasQueVencemEmXDias : Inteiro
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsiderarParcelasQueVencemEmXDias(int valor) : base(valor, "Considerar parcelas pendentes que vencem em até") { }

        /// <summary>
        /// The parameterless form starts the count at 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsiderarParcelasQueVencemEmXDias() : base(5, "Considerar parcelas pendentes que vencem em até") { }
    }
}
