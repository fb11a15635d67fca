/*
 * Defines a boolean setting for grouping services on the NFS-e when a DAV-OS is invoiced, passing
 * its value and fixed title to Boleano.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{

    public class AgruparServicosAoFaturarDavOs : Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AgruparServicosAoFaturarDavOs(bool valor) : base(valor, "Agrupar serviços na NFS-e ao faturar DAV-OS") { }

        /// <summary>
        /// The parameterless form gives false, with the same title as the other constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AgruparServicosAoFaturarDavOs() : base(false, "Agrupar serviços na NFS-e ao faturar DAV-OS") { }
    }
}
