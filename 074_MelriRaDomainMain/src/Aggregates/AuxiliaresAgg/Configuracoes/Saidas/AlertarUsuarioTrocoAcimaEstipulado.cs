/*
 * Defines a boolean setting whose title refers to blocking the user when the change given exceeds
 * a limit; this class stores only the on/off flag, not the limit amount.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{

    public class AlertarUsuarioTrocoAcimaEstipulado : Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AlertarUsuarioTrocoAcimaEstipulado(bool valor) : base(valor, "Bloquear usuário quando o troco for maior que") { }

        /// <summary>
        /// The setting defaults to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AlertarUsuarioTrocoAcimaEstipulado() : base(false, "Bloquear usuário quando o troco for maior que") { }
    }
}
