/*
 * Defines a boolean setting for updating product barcodes, passing its value and a fixed title to
 * Boleano.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{

    public class AtualizarCodigoBarrasImportarXml : Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AtualizarCodigoBarrasImportarXml(bool valor) : base(valor, "Atualizar código de barras dos produtos") { }

        /// <summary>
        /// The parameterless form starts the setting at false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AtualizarCodigoBarrasImportarXml() : base(false, "Atualizar código de barras dos produtos") { }
    }
}
