/*
 * Converts NF-e transport volume elements into domain Volume objects, either one at a time or as
 * an array. Each element is built through the fluent VolumeFactory.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class VolumeProjection
    {
        /// <summary>
        /// Copies the species, brand, numbering, gross weight and net weight from the XML element
        /// into the factory, then Criar builds the Volume. A null element gives null.
        /// </summary>
        public static Volume Morfar(this Vol volume)
        {
            if (volume.IsNull())
                return null;

            return FluentFactory<VolumeFactory>.Init()
                .SetarEspecie(volume.esp)
                .SetarMarca(volume.marca)
                .SetarNumeracao(volume.nVol)
                .SetarPesoBruto(volume.pesoB)
                .SetarPesoLiquido(volume.pesoL)
                .Criar();
        }

        /// <summary>
        /// A collection that IsEmpty reports as empty gives null, not an empty array. Otherwise
        /// each element goes through Morfar, so a null entry in the input becomes a null slot in
        /// the array.
        /// </summary>
        public static Volume[] MorfarCollection(this IEnumerable<Vol> volumes)
        {
            if (!volumes.IsEmpty())
                return volumes.Select(v => v.Morfar()).ToArray();
            return null;
        }
    }
}
