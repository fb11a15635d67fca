/*
 * Defines a boolean setting titled for opening a manual invoice automatically when an item is
 * posted, passing its value and a fixed title to the Boleano base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{

    public class AbrirNotaManualAutomaticamenteAoLancarItem : Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AbrirNotaManualAutomaticamenteAoLancarItem(bool valor) : base(valor, "Abrir nota manual automaticamente ao lançar o item") { }

        /// <summary>
        /// The parameterless form starts the setting as true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AbrirNotaManualAutomaticamenteAoLancarItem() : base(true, "Abrir nota manual automaticamente ao lançar o item") { }
    }
}
