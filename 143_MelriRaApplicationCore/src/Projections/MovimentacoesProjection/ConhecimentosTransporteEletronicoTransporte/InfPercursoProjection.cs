/*
 * Converts domain Percurso entries into InfPercurso route elements that hold only the UF, either
 * one at a time or as a list.
 */
using System.Linq;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class InfPercursoProjection
    {
        public static InfPercurso Morfar(
            this Percurso percurso)
        {
            // A null route maps to null, so a list built from it can hold null entries.
            if (percurso.IsNull())
                return null;
            
            var infPercurso = InfPercurso
                .Criar()
                .ComUfPercurso(percurso.Uf);

            return infPercurso;
        }

        public static List<InfPercurso> MorfarCollection(
            this IEnumerable<Percurso> percursos)
        {
            var dados = percursos.ToListEmptyWhenNull();

            // An empty input gives null rather than an empty list, so no route element is produced
            // at all.
            if (!dados.Any())
                return null;

            return dados.Select(Morfar).ToList();
        }
    }
}
