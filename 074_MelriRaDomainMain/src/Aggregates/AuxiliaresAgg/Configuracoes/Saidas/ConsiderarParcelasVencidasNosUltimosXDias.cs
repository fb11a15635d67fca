/*
 * Defines an integer setting for including installments that became overdue within a recent count,
 * passing the value and a fixed title to Inteiro.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{

    public class ConsiderarParcelasVencidasNosUltimosXDias : Inteiro
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsiderarParcelasVencidasNosUltimosXDias(int valor) : base(valor, "Considerar parcelas vencidas nos últimos") { }

        /// <summary>
        /// The parameterless form starts the count at 7.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsiderarParcelasVencidasNosUltimosXDias() : base(7, "Considerar parcelas vencidas nos últimos") { }
    }
}
