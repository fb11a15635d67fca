/*
 * Defines a boolean setting for warning the user when the customer has outstanding financial
 * debts; both constructors give the value and the same title to Boleano.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{

    public class AlertarClienteInadimplente : Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AlertarClienteInadimplente(bool valor) : base(valor, "Alertar usuário quando o cliente possui pendências financeiras (Pessoa inadimplente)") { }

        /// <summary>
        /// The default is false when no value is supplied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AlertarClienteInadimplente() : base(false, "Alertar usuário quando o cliente possui pendências financeiras (Pessoa inadimplente)") { }
    }
}
