/*
 * Defines an integer setting for considering scheduled appointments up to a given count ahead,
 * passing the value and a fixed title to the Inteiro base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{

    public class ConsiderarConsultasAgendadasEmXDias : Inteiro
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsiderarConsultasAgendadasEmXDias(int valor) : base(valor, "Considerar consultas agendadas com agendamento em até") { }

        /// <summary>
        /// The parameterless form starts the count at 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsiderarConsultasAgendadasEmXDias() : base(1, "Considerar consultas agendadas com agendamento em até") { }
    }
}
