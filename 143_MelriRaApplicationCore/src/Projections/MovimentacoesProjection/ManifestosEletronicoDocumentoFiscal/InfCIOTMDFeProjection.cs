/*
 * Turns ContaFrete records into InfCIOT entries. CodigoResponsavel becomes the Ciot, and
 * DocumentoResponsavel passes through RemoveCaracteresAlfanumerico. The collection version builds
 * the list eagerly.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfCIOTMDFeProjection
    {
        public static InfCIOT Morfar(this ContaFrete contaFrete)
        {
            return InfCIOT
                    .Criar()
                    .ComCiot(contaFrete.CodigoResponsavel)
                    .ComDocumento(contaFrete.DocumentoResponsavel.RemoveCaracteresAlfanumerico());
        }

        public static List<InfCIOT> MorfarCollection(this IEnumerable<ContaFrete> contasFrete)
        {
            var collection = contasFrete.ToListEmptyWhenNull();

            // With no accounts the result is null, so the caller gets no CIOT list at all rather
            // than an empty one.
            if (!collection.Any())
                return null;

            return collection
                    .Select(Morfar)
                    .ToList();
        }
    }
}
