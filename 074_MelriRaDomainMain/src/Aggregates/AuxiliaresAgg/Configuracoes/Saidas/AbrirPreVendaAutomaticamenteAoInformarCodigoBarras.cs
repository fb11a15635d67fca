/*
 * Defines a boolean setting titled for opening a pre-sale automatically when a valid barcode is
 * entered, handing its value and fixed title to Boleano.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{

    public class AbrirPreVendaAutomaticamenteAoInformarCodigoBarras : Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AbrirPreVendaAutomaticamenteAoInformarCodigoBarras(bool valor) : base(valor, "Abrir pré-venda automaticamente ao informar um código de barras válido") { }

        /// <summary>
        /// Without an argument the setting is false, and both constructors share the same title
        /// text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AbrirPreVendaAutomaticamenteAoInformarCodigoBarras() : base(false, "Abrir pré-venda automaticamente ao informar um código de barras válido") { }
    }
}
