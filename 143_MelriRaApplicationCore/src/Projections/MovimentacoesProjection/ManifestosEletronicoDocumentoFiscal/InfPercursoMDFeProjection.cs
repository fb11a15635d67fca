/*
 * Converts each route entry (Percurso) into an InfPercurso that holds only the state's
 * abbreviation. The collection method returns null for an empty list, and otherwise returns one
 * entry per element in input order.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Identificacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfPercursoMDFeProjection
    {
        #region Projections

        public static InfPercurso Morfar(this Percurso percurso)
        {
            if (percurso.IsNull())
                return null;

            return InfPercurso.Criar()
                .ComUFPer(percurso.UF.Sigla);
        }

        #endregion

        #region Collections Projections

        public static List<InfPercurso> MorfarCollection(this IEnumerable<Percurso> percursos)
        {
            var list = percursos.ToListEmptyWhenNull();

            // With no route entries the result is null, not an empty list.
            if (!list.Any())
                return null;

            return list.Select(Morfar).ToList();
        }

        #endregion
    }
}
