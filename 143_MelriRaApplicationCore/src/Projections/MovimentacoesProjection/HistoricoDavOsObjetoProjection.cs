/*
 * Projects a collection of HistoricoDavOsObjeto records into HistoricoDavOsObjetoDto objects,
 * copying each field unchanged through a per-item helper.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class HistoricoDavOsObjetoProjection
    {
        public static IEnumerable<HistoricoDavOsObjetoDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoDavOsObjeto> historicos)
        {
            var listaHistoricosTmp = historicos.ToListEmptyWhenNull();

            // A non-empty list is projected with a deferred Select, so each record is copied only
            // when the result is enumerated. An empty list returns Enumerable.Empty.
            if (listaHistoricosTmp.Any())
                return listaHistoricosTmp.Select(ProjectedAsDto);

            return Enumerable.Empty<HistoricoDavOsObjetoDto>();
        }

        /// <summary>
        /// Private, so outside callers reach it only through ProjectedAsCollectionDto. It copies
        /// all ten fields one to one, without conversion.
        /// </summary>
        static HistoricoDavOsObjetoDto ProjectedAsDto(this HistoricoDavOsObjeto historico)
        {
            return new HistoricoDavOsObjetoDto
            {
                Numero = historico.Numero,
                Emissao = historico.Emissao,
                Recebimento = historico.Recebimento,
                Termino = historico.Termino,
                Entrega = historico.Entrega,
                TotalServicos = historico.TotalServicos,
                TotalProdutos = historico.TotalProdutos,
                TotalOrdem = historico.TotalOrdem,
                Situacao = historico.Situacao,
                DadosFaturamento = historico.DadosFaturamento
            };
        }
    }
}
