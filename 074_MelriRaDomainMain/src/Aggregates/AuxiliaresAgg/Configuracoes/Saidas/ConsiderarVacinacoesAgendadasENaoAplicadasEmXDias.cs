/*
 * Defines an integer setting for including vaccinations that were scheduled but not applied within
 * a given count, passing the value and a fixed title to the Inteiro base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{

    public class ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias : Inteiro
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias(int valor) : base(valor, "Considerar vacinações agendadas e não aplicadas com agendamento em até") { }

        /// <summary>
        /// The parameterless form starts the count at 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias() : base(1, "Considerar vacinações agendadas e não aplicadas com agendamento em até") { }
    }
}
