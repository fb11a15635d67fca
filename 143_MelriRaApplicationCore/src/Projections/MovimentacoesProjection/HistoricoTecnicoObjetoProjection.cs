/*
 * Maps technician service history rows into DTOs: the collection method turns null or empty input
 * into an empty sequence and otherwise defers to the private per-row projection.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;

#endregion

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class HistoricoTecnicoObjetoProjection
    {
        public static IEnumerable<HistoricoTecnicoObjetoDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoTecnicoObjeto> historicos)
        {
            // Returns an empty sequence when the list has no elements. Otherwise Select runs
            // lazily over the original source, enumerating it a second time.
            if (historicos.ToListEmptyWhenNull().Any())
                return historicos.Select(ProjectedAsDto);

            return Enumerable.Empty<HistoricoTecnicoObjetoDto>();
        }

        static HistoricoTecnicoObjetoDto ProjectedAsDto(this HistoricoTecnicoObjeto historico)
        {
            // NomeTecnico and DescricaoServicoPrestado are copied as is, so null names and
            // descriptions reach the DTO unchanged.
            return new HistoricoTecnicoObjetoDto
            {
                Numero = historico.Numero,
                Emissao = historico.Emissao,
                NomeTecnico = historico.NomeTecnico,
                DescricaoServicoPrestado = historico.DescricaoServicoPrestado,
                Quantidade = historico.Quantidade,
                Preco = historico.Preco,
                Total = historico.Total
            };
        }
    }
}
