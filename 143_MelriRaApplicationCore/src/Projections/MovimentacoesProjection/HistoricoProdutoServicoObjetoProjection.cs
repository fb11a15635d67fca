/*
 * Maps history rows that list the products or services tied to an object into DTOs, one per row,
 * through the collection entry point and the private per-item projection.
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
    public static class HistoricoProdutoServicoObjetoProjection
    {
        public static IEnumerable<HistoricoProdutoServicoObjetoDto> ProjectedAsCollectionDto(
            this IEnumerable<HistoricoProdutoServicoObjeto> historicos)
        {
            // Null or empty input gives an empty sequence. Otherwise mapping is deferred and
            // enumerates the original sequence, not the checked list.
            if (historicos.ToListEmptyWhenNull().Any())
                return historicos.Select(ProjectedAsDto);

            return Enumerable.Empty<HistoricoProdutoServicoObjetoDto>();
        }

        static HistoricoProdutoServicoObjetoDto ProjectedAsDto(this HistoricoProdutoServicoObjeto historico)
        {
            // Unlike the company history projection, strings are copied without
            // ToStringEmptyWhenNull, so null descriptions stay null in the DTO.
            return new HistoricoProdutoServicoObjetoDto
            {
                Numero = historico.Numero,
                Emissao = historico.Emissao,
                CodigoInterno = historico.CodigoInterno,
                DescricaoProdutoServico = historico.DescricaoProdutoServico,
                Quantidade = historico.Quantidade,
                Preco = historico.Preco,
                Total = historico.Total
            };
        }
    }
}
