/*
 * Defines a boolean setting for warning the user when a duplicate item is posted, built on Boleano
 * with a fixed title.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{

    public class AlertarItemDuplicado : Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AlertarItemDuplicado(bool valor) : base(valor, "Alertar usuário ao lançar um item duplicado") { }

        /// <summary>
        /// The parameterless form stores false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AlertarItemDuplicado() : base(false, "Alertar usuário ao lançar um item duplicado") { }
    }
}
