/*
 * Maps domain Condutor entities to the event-layer class that has the same Condutor name, so the
 * fully qualified names are spelled out. The collection method runs the single-item mapping on
 * each element and builds a list from the results.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class CondutorMDFeProjection
    {
        public static Condutor MorfarCondutor(this Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.Condutor condutor)
        {
            // Documento passes through RemoveCaracteresAlfanumerico before it becomes the Cpf. A
            // null condutor gives null.
            if (!condutor.IsNull())
                return Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos.Condutor.Criar()
                    .ComxNome(condutor.Nome)
                    .ComCpf(condutor.Documento.RemoveCaracteresAlfanumerico());

            return null;
        }

        public static List<Condutor> MorfarCondutorCollection(this IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.Condutor> condutores)
        {
            var list = condutores.ToListEmptyWhenNull();
            // Input with no items returns null. A null element inside the list becomes a null
            // entry in the result.
            if (!list.Any())
                return null;

            return list.Select(MorfarCondutor).ToList();
        }
    }
}
